/*
 * Forwards lookup and listing of StrengthenItem_Item rows to its Impl. The lookup id is compared
 * against each bean's ID, the key that Impl's GetBeanKey supplies.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class StrengthenItem_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.StrengthenItem_ItemModelImpl modelImpl = new ModelImpl.StrengthenItem_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.StrengthenItem_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.StrengthenItem_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
