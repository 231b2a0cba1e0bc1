/*
 * Adapts DailyReward_Item to the generic LocalModel base, which is keyed by Int32 and gets blank
 * beans from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class DailyReward_ItemModelImpl : LocalModel<LocalBeans.DailyReward_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.DailyReward_Item();
        }
        
        /// <summary>
        /// Day, not an ID, serves as the key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.DailyReward_Item bean)
        {
            return bean.Day;    
        }
        
        
	}
}
