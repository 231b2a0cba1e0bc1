/*
 * Forwards lookup and listing of MineWorker_Item rows to its Impl. The id argument is a level,
 * because that Impl's GetBeanKey returns the bean's Level.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class MineWorker_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.MineWorker_ItemModelImpl modelImpl = new ModelImpl.MineWorker_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.MineWorker_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.MineWorker_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
