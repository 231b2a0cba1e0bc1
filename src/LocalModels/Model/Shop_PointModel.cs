/*
 * Exposes Shop_Point rows by key and as a full list through its Impl. The lookup id matches each
 * bean's ID, which that Impl's GetBeanKey returns.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class Shop_PointModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.Shop_PointModelImpl modelImpl = new ModelImpl.Shop_PointModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.Shop_Point GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.Shop_Point> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
