/*
 * Forwards lookup and listing of ResetGame_Item rows to its Impl. The id argument is a reset
 * count, since that Impl's GetBeanKey keys each bean by ResetCount.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class ResetGame_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.ResetGame_ItemModelImpl modelImpl = new ModelImpl.ResetGame_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.ResetGame_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.ResetGame_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
