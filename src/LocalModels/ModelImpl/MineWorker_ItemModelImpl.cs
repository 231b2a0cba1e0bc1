/*
 * Adapts MineWorker_Item to the generic LocalModel base, which is keyed by Int32 and gets blank
 * beans from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class MineWorker_ItemModelImpl : LocalModel<LocalBeans.MineWorker_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.MineWorker_Item();
        }
        
        /// <summary>
        /// Level, not an ID, serves as the key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.MineWorker_Item bean)
        {
            return bean.Level;    
        }
        
        
	}
}
