/*
 * Forwards id lookup and full listing of BoxItemResult_Item rows to its Impl. The id passed in is
 * compared against the bean's ID, which that Impl's GetBeanKey supplies as the key.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class BoxItemResult_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.BoxItemResult_ItemModelImpl modelImpl = new ModelImpl.BoxItemResult_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.BoxItemResult_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.BoxItemResult_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
