// The host plays the engine's part, so it reaches the stand-in's inner state (activation, frames).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Host")]
