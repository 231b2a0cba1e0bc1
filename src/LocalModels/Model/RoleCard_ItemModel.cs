/*
 * Forwards lookup and listing of RoleCard_Item rows to its Impl. The lookup id is matched against
 * each bean's ID, the key that Impl's GetBeanKey supplies.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class RoleCard_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.RoleCard_ItemModelImpl modelImpl = new ModelImpl.RoleCard_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.RoleCard_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.RoleCard_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
