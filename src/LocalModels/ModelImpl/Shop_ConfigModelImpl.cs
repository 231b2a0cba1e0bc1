/*
 * Adapts Shop_Config to the generic LocalModel base, which is keyed by Int32 and gets blank beans
 * from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class Shop_ConfigModelImpl : LocalModel<LocalBeans.Shop_Config, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.Shop_Config();
        }
        
        /// <summary>
        /// The bean's ID serves as its key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.Shop_Config bean)
        {
            return bean.ID;    
        }
        
        
	}
}
