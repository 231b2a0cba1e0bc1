/*
 * Forwards lookup and listing of Mainland_Item rows to its Impl. The id is compared against each
 * bean's ID, which is the key that Impl's GetBeanKey returns.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class Mainland_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.Mainland_ItemModelImpl modelImpl = new ModelImpl.Mainland_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.Mainland_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.Mainland_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
