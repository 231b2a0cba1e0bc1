/*
 * Adapts WarehouseWorker_Item to the generic LocalModel base, which is keyed by Int32 and gets
 * blank beans from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class WarehouseWorker_ItemModelImpl : LocalModel<LocalBeans.WarehouseWorker_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.WarehouseWorker_Item();
        }
        
        /// <summary>
        /// Level, not an ID, serves as the key, and it is the first value that bean's readImpl
        /// reads.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.WarehouseWorker_Item bean)
        {
            return bean.Level;    
        }
        
        
	}
}
