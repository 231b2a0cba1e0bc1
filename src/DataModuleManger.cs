/*
 * Holds one instance of each data module, keyed by type name, and persists mine and mainland state
 * through PlayerPrefsTools under the keys "MineData_" and "MainlandData_". RegisterDataModule must
 * run before GetDataModule or SaveData, because those read modules from the dictionary. It reads
 * the saved strings first and passes them into the MineDataModule and MainlandDataModule
 * constructors.
 */
using System.Collections.Generic;

public class DataModuleManger : Singletons<DataModuleManger>
{
    public LocalModels.LocalModelManager localModelManager;
    
    private Dictionary<string, DataModuleBase> dmDic = new Dictionary<string, DataModuleBase>();

    public void RegisterDataModule()
    {
        this.localModelManager = new LocalModels.LocalModelManager();
        // An empty string is passed when nothing has been saved under the key yet.
        string mainlandStr = PlayerPrefsTools.GetString("MainlandData_", string.Empty);
        string mineStr = PlayerPrefsTools.GetString("MineData_", string.Empty);
        this.Register(new MineLayerInfoDataModule());
        this.Register(new ElevatorWorkerDataModule());
        this.Register(new MineWorkerDataModule());
        this.Register(new WarehouseWorkerDataModule());
        this.Register(new AdministratorsDataModule());
        this.Register(new MineDataModule(mineStr));
        this.Register(new MainlandDataModule(mainlandStr));
        // A second instance of the same type gets the same key, so Register calls OnUnregister on
        // the earlier one and keeps only this one.
        this.Register(new AdministratorsDataModule());
        this.Register(new ResetGameDataModule());
        this.Register(new ShopDataModule());
        this.Register(new StrengthenItemDataModule());
        this.Register(new RoleCardDataModule());
        this.Register(new BoxItemDataModule());
        this.Register(new ItemDataModule());
        this.Register(new RoleCardLevelDataModule());
        this.Register(new BoxItemResultDataModule());
        this.Register(new DailyRewardDataModule());
        this.Register(new ScienceCoinDataModule());
        this.Register(new ShopConfigModule());
    }

    private void Register(DataModuleBase dataModule)
    {
        // A null entry is overwritten without calling a hook.
        if (this.dmDic.ContainsKey(dataModule.GetName()) && this.dmDic[dataModule.GetName()] != null)
        {
            this.dmDic[dataModule.GetName()].OnUnregister();
        }
        // The indexer adds a new key or replaces an existing one, and OnRegister runs only after
        // the module is stored.
        this.dmDic[dataModule.GetName()] = dataModule;
        dataModule.OnRegister();
    }

    public void Unregister(DataModuleBase dm)
    {
        // The key is taken from the argument's type, so any instance of that type removes whatever
        // is registered under the name.
        if (this.dmDic.ContainsKey(dm.GetName()))
        {
            if (this.dmDic[dm.GetName()] != null)
            {
                this.dmDic[dm.GetName()].OnUnregister();
            }
            this.dmDic.Remove(dm.GetName());
        }
    }

    public void ClearAll()
    {
        foreach (var item in this.dmDic)
        {
            if (item.Value != null)
            {
                item.Value.OnUnregister();
            }
        }
        // Every module gets OnUnregister before the dictionary is emptied; afterwards
        // GetDataModule returns null until RegisterDataModule runs again.
        this.dmDic.Clear();
    }

    public T GetDataModule<T>() where T : DataModuleBase
    {
        var key = typeof(T).ToString();
        if (this.dmDic.ContainsKey(key))
        {
            // The result is null when nothing is registered under the key, or when the stored
            // object is not a T.
            return this.dmDic[key] as T;
        }
        return null;
    }

    public void SaveData(int mineID = -1)
    {
        // mineID is passed through unchanged; the default of -1 goes to GetSaveStr as is.
        var mineStr = this.GetDataModule<MineDataModule>().GetSaveStr(mineID);
        PlayerPrefsTools.SetData("MineData_", mineStr);
        var mainlandStr = this.GetDataModule<MainlandDataModule>().GetSaveStr();
        PlayerPrefsTools.SetData("MainlandData_", mainlandStr);
    }
}
