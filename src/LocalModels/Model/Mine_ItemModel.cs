/*
 * Exposes Mine_Item rows by key and as a full list through its Impl. The lookup id is matched
 * against each bean's ID, the key from that Impl's GetBeanKey.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class Mine_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.Mine_ItemModelImpl modelImpl = new ModelImpl.Mine_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.Mine_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.Mine_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
