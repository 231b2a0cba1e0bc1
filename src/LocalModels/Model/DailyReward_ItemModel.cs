/*
 * Forwards lookup and listing of DailyReward_Item rows to its Impl. Here the id argument is a day
 * number, because that Impl's GetBeanKey keys each bean by Day.
 */
namespace LocalModels.Model
{
    using System.Collections.Generic;
        
    using LocalBeans = LocalModels.Bean;
    
        
        
    public class DailyReward_ItemModel
    {
        
        /// <summary>
        /// Created together with this wrapper, so each wrapper owns its own Impl instance.
        /// </summary>
        private ModelImpl.DailyReward_ItemModelImpl modelImpl = new ModelImpl.DailyReward_ItemModelImpl();
	
		            
        // 根据主键查询内容，注意根据你访问场景不同，有些情况不适合将返回值给外部调用
        // 如果这样做，你需要手工复制一份返回
        public LocalBeans.DailyReward_Item GetElementById(int id)
        {
            return modelImpl.GetElementById(id);
        }
            
        public IList<LocalBeans.DailyReward_Item> GetAllElements()
        {
            return modelImpl.GetAllElement();
        }
        
    }
}
