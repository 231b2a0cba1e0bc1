/*
 * Adapts Item_Item to the generic LocalModel base, which is keyed by Int32 and gets blank beans
 * from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class Item_ItemModelImpl : LocalModel<LocalBeans.Item_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.Item_Item();
        }
        
        /// <summary>
        /// The bean's ID serves as its key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.Item_Item bean)
        {
            return bean.ID;    
        }
        
        
	}
}
