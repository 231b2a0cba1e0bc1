/*
 * Gives lazy, cached access to every table model. Each Get method builds its model on the first
 * call and returns that same object afterwards. Building a model also creates its ModelImpl,
 * because each model sets up its ModelImpl in a field initializer. The cache belongs to each
 * manager instance, so two LocalModelManager objects hold separate models. The getters do not
 * depend on each other and can be called in any order.
 */
namespace LocalModels
{
    public class LocalModelManager
    {
        /// <summary>
        /// There is one cache slot per model type, and a null slot means its getter has not yet run
        /// on this manager.
        /// </summary>
        private Model.Item_ItemModel Item_ItemModelInstance;
		private Model.RoleCardLevel_ItemModel RoleCardLevel_ItemModelInstance;
		private Model.Shop_ItemModel Shop_ItemModelInstance;
		private Model.ResetGame_ItemModel ResetGame_ItemModelInstance;
		private Model.ScienceCoin_ItemModel ScienceCoin_ItemModelInstance;
		private Model.Mine_ItemModel Mine_ItemModelInstance;
		private Model.StrengthenItem_ItemModel StrengthenItem_ItemModelInstance;
		private Model.BoxItemResult_ItemModel BoxItemResult_ItemModelInstance;
		private Model.Shop_ConfigModel Shop_ConfigModelInstance;
		private Model.ElevatorWorker_ItemModel ElevatorWorker_ItemModelInstance;
		private Model.MineLayerInfo_ItemModel MineLayerInfo_ItemModelInstance;
		private Model.WarehouseWorker_ItemModel WarehouseWorker_ItemModelInstance;
		private Model.BoxItem_ItemModel BoxItem_ItemModelInstance;
		private Model.DailyReward_ItemModel DailyReward_ItemModelInstance;
		private Model.Shop_PointModel Shop_PointModelInstance;
		private Model.Mainland_ItemModel Mainland_ItemModelInstance;
		private Model.RoleCard_ItemModel RoleCard_ItemModelInstance;
		private Model.MineWorker_ItemModel MineWorker_ItemModelInstance;
		private Model.Administrators_ItemModel Administrators_ItemModelInstance;


	    /// <summary>
	    /// Nothing is built up front, so no model or ModelImpl exists until its own getter runs.
	    /// </summary>
	    public LocalModelManager()
	    {
		}
		
        /// <summary>
        /// The first call stores a new Item_ItemModel, and later calls return the stored object, so
        /// all callers share its state.
        /// </summary>
        public Model.Item_ItemModel GetItem_ItemModelInstance()
        {
            if (Item_ItemModelInstance == null)
            {
                Item_ItemModelInstance = new Model.Item_ItemModel();
            }
            return Item_ItemModelInstance;
        }
		
		        /// <summary>
		        /// RoleCardLevel_ItemModel follows the same lazy pattern: it is created once, then
		        /// the cached object is returned.
		        /// </summary>
		        public Model.RoleCardLevel_ItemModel GetRoleCardLevel_ItemModelInstance()
        {
            if (RoleCardLevel_ItemModelInstance == null)
            {
                RoleCardLevel_ItemModelInstance = new Model.RoleCardLevel_ItemModel();
            }
            return RoleCardLevel_ItemModelInstance;
        }
		
		        /// <summary>
		        /// The null check keeps a single Shop_ItemModel per manager, so repeated calls
		        /// never rebuild it.
		        /// </summary>
		        public Model.Shop_ItemModel GetShop_ItemModelInstance()
        {
            if (Shop_ItemModelInstance == null)
            {
                Shop_ItemModelInstance = new Model.Shop_ItemModel();
            }
            return Shop_ItemModelInstance;
        }
		
		        /// <summary>
		        /// ResetGame_ItemModel is created on the first request, and every later call
		        /// returns the same reference.
		        /// </summary>
		        public Model.ResetGame_ItemModel GetResetGame_ItemModelInstance()
        {
            if (ResetGame_ItemModelInstance == null)
            {
                ResetGame_ItemModelInstance = new Model.ResetGame_ItemModel();
            }
            return ResetGame_ItemModelInstance;
        }
		
		        /// <summary>
		        /// The null test runs on each call, but ScienceCoin_ItemModel is only constructed
		        /// the first time.
		        /// </summary>
		        public Model.ScienceCoin_ItemModel GetScienceCoin_ItemModelInstance()
        {
            if (ScienceCoin_ItemModelInstance == null)
            {
                ScienceCoin_ItemModelInstance = new Model.ScienceCoin_ItemModel();
            }
            return ScienceCoin_ItemModelInstance;
        }
		
		        /// <summary>
		        /// Returns the cached Mine_ItemModel, constructing it while the field is still
		        /// null.
		        /// </summary>
		        public Model.Mine_ItemModel GetMine_ItemModelInstance()
        {
            if (Mine_ItemModelInstance == null)
            {
                Mine_ItemModelInstance = new Model.Mine_ItemModel();
            }
            return Mine_ItemModelInstance;
        }
		
		        /// <summary>
		        /// Builds StrengthenItem_ItemModel lazily, and the field keeps it for the manager's
		        /// lifetime because nothing in this class resets it.
		        /// </summary>
		        public Model.StrengthenItem_ItemModel GetStrengthenItem_ItemModelInstance()
        {
            if (StrengthenItem_ItemModelInstance == null)
            {
                StrengthenItem_ItemModelInstance = new Model.StrengthenItem_ItemModel();
            }
            return StrengthenItem_ItemModelInstance;
        }
		
		        /// <summary>
		        /// BoxItemResult_ItemModel follows the same rule: create once, then return the
		        /// cached object.
		        /// </summary>
		        public Model.BoxItemResult_ItemModel GetBoxItemResult_ItemModelInstance()
        {
            if (BoxItemResult_ItemModelInstance == null)
            {
                BoxItemResult_ItemModelInstance = new Model.BoxItemResult_ItemModel();
            }
            return BoxItemResult_ItemModelInstance;
        }
		
		        /// <summary>
		        /// Shop_ConfigModel is built on the first call, and its ModelImpl is created at
		        /// that moment too.
		        /// </summary>
		        public Model.Shop_ConfigModel GetShop_ConfigModelInstance()
        {
            if (Shop_ConfigModelInstance == null)
            {
                Shop_ConfigModelInstance = new Model.Shop_ConfigModel();
            }
            return Shop_ConfigModelInstance;
        }
		
		        /// <summary>
		        /// Caches ElevatorWorker_ItemModel after it is first constructed and hands back
		        /// that one object.
		        /// </summary>
		        public Model.ElevatorWorker_ItemModel GetElevatorWorker_ItemModelInstance()
        {
            if (ElevatorWorker_ItemModelInstance == null)
            {
                ElevatorWorker_ItemModelInstance = new Model.ElevatorWorker_ItemModel();
            }
            return ElevatorWorker_ItemModelInstance;
        }
		
		        /// <summary>
		        /// MineLayerInfo_ItemModel is made on demand and kept in its field for reuse.
		        /// </summary>
		        public Model.MineLayerInfo_ItemModel GetMineLayerInfo_ItemModelInstance()
        {
            if (MineLayerInfo_ItemModelInstance == null)
            {
                MineLayerInfo_ItemModelInstance = new Model.MineLayerInfo_ItemModel();
            }
            return MineLayerInfo_ItemModelInstance;
        }
		
		        /// <summary>
		        /// WarehouseWorker_ItemModel is constructed once per manager, then returned
		        /// unchanged on every call.
		        /// </summary>
		        public Model.WarehouseWorker_ItemModel GetWarehouseWorker_ItemModelInstance()
        {
            if (WarehouseWorker_ItemModelInstance == null)
            {
                WarehouseWorker_ItemModelInstance = new Model.WarehouseWorker_ItemModel();
            }
            return WarehouseWorker_ItemModelInstance;
        }
		
		        /// <summary>
		        /// Creates BoxItem_ItemModel lazily, and later calls skip construction.
		        /// </summary>
		        public Model.BoxItem_ItemModel GetBoxItem_ItemModelInstance()
        {
            if (BoxItem_ItemModelInstance == null)
            {
                BoxItem_ItemModelInstance = new Model.BoxItem_ItemModel();
            }
            return BoxItem_ItemModelInstance;
        }
		
		        /// <summary>
		        /// DailyReward_ItemModel is built when first asked for and cached after that.
		        /// </summary>
		        public Model.DailyReward_ItemModel GetDailyReward_ItemModelInstance()
        {
            if (DailyReward_ItemModelInstance == null)
            {
                DailyReward_ItemModelInstance = new Model.DailyReward_ItemModel();
            }
            return DailyReward_ItemModelInstance;
        }
		
		        /// <summary>
		        /// Shop_PointModel is created on the first call only, then the stored instance is
		        /// reused.
		        /// </summary>
		        public Model.Shop_PointModel GetShop_PointModelInstance()
        {
            if (Shop_PointModelInstance == null)
            {
                Shop_PointModelInstance = new Model.Shop_PointModel();
            }
            return Shop_PointModelInstance;
        }
		
		        /// <summary>
		        /// Returns the one Mainland_ItemModel held by this manager, creating it if it is
		        /// absent.
		        /// </summary>
		        public Model.Mainland_ItemModel GetMainland_ItemModelInstance()
        {
            if (Mainland_ItemModelInstance == null)
            {
                Mainland_ItemModelInstance = new Model.Mainland_ItemModel();
            }
            return Mainland_ItemModelInstance;
        }
		
		        /// <summary>
		        /// RoleCard_ItemModel goes through the same lazy create-and-cache steps.
		        /// </summary>
		        public Model.RoleCard_ItemModel GetRoleCard_ItemModelInstance()
        {
            if (RoleCard_ItemModelInstance == null)
            {
                RoleCard_ItemModelInstance = new Model.RoleCard_ItemModel();
            }
            return RoleCard_ItemModelInstance;
        }
		
		        /// <summary>
		        /// MineWorker_ItemModel is made once and shared by every later caller of this
		        /// getter.
		        /// </summary>
		        public Model.MineWorker_ItemModel GetMineWorker_ItemModelInstance()
        {
            if (MineWorker_ItemModelInstance == null)
            {
                MineWorker_ItemModelInstance = new Model.MineWorker_ItemModel();
            }
            return MineWorker_ItemModelInstance;
        }
		
		        /// <summary>
		        /// Administrators_ItemModel is built on the first call and then cached.
		        /// </summary>
		        public Model.Administrators_ItemModel GetAdministrators_ItemModelInstance()
        {
            if (Administrators_ItemModelInstance == null)
            {
                Administrators_ItemModelInstance = new Model.Administrators_ItemModel();
            }
            return Administrators_ItemModelInstance;
        }
		
    }
}
