/*
 * Adapts ResetGame_Item to the generic LocalModel base, which is keyed by Int32 and gets blank
 * beans from GetBuilder.
 */
namespace LocalModels.ModelImpl
{

    using System;
    
    using LocalBeans = LocalModels.Bean;
        
    public class ResetGame_ItemModelImpl : LocalModel<LocalBeans.ResetGame_Item, Int32>
    {   
        protected override BeanBuilder GetBuilder()
        {
            return new LocalBeans.ResetGame_Item();
        }
        
        /// <summary>
        /// ResetCount, not an ID, serves as the key.
        /// </summary>
        protected override int GetBeanKey(LocalBeans.ResetGame_Item bean)
        {
            return bean.ResetCount;    
        }
        
        
	}
}
