/// <summary>
/// Called when an asynchronous resource load ends, with the path and the asset.
/// </summary>
public delegate void ResourcesFinished(string path, UnityEngine.Object asset);
