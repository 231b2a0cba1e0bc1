/*
 * Adapts Shop_Point to the generic LocalModel base, which is keyed by Int32 and gets blank beans
 * from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class Shop_PointModelImpl : LocalModel<LocalBeans.Shop_Point, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.Shop_Point();
        }
        
        /// <summary>
        /// The bean's ID serves as its key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.Shop_Point bean)
        {
            return bean.ID;    
        }
        
        
	}
}
