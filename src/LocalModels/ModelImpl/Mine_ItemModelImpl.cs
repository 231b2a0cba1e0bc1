/*
 * Adapts Mine_Item to the generic LocalModel base, which is keyed by Int32 and gets blank beans
 * from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class Mine_ItemModelImpl : LocalModel<LocalBeans.Mine_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.Mine_Item();
        }
        
        /// <summary>
        /// The bean's ID serves as its key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.Mine_Item bean)
        {
            return bean.ID;    
        }
        
        
	}
}
