/*
 * Exposes ScienceCoin_Item rows through two calls that go straight to its Impl. The id corresponds
 * to each bean's ID, as returned by that Impl's GetBeanKey.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class ScienceCoin_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.ScienceCoin_ItemModelImpl modelImpl = new ModelImpl.ScienceCoin_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.ScienceCoin_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.ScienceCoin_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
