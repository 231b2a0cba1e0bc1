/*
 * Adapts MineLayerInfo_Item to the generic LocalModel base, which is keyed by Int32 and gets blank
 * beans from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class MineLayerInfo_ItemModelImpl : LocalModel<LocalBeans.MineLayerInfo_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.MineLayerInfo_Item();
        }
        
        /// <summary>
        /// Layer, not an ID, serves as the key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.MineLayerInfo_Item bean)
        {
            return bean.Layer;    
        }
        
        
	}
}
