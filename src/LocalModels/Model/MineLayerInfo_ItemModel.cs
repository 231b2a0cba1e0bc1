/*
 * Passes lookup and listing of MineLayerInfo_Item rows to its Impl. The id argument is a layer
 * number, since that Impl's GetBeanKey keys each bean by Layer.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class MineLayerInfo_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.MineLayerInfo_ItemModelImpl modelImpl = new ModelImpl.MineLayerInfo_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.MineLayerInfo_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.MineLayerInfo_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
