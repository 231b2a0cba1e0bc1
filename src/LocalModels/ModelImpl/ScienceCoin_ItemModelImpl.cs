/*
 * Adapts ScienceCoin_Item to the generic LocalModel base, which is keyed by Int32 and gets blank
 * beans from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class ScienceCoin_ItemModelImpl : LocalModel<LocalBeans.ScienceCoin_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.ScienceCoin_Item();
        }
        
        /// <summary>
        /// The bean's ID serves as its key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.ScienceCoin_Item bean)
        {
            return bean.ID;    
        }
        
        
	}
}
