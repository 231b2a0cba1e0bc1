using System.Collections.Generic;
using UnityEngine;

namespace LocalModels
{
    /// <summary>
    /// One data table, read from Resources/Data/&lt;file&gt;.txt on first use: a first line naming the
    /// columns, then one row a line, fields separated by tabs.
    /// </summary>
    public abstract class LocalModel<TBean, TKey> where TBean : LocalBean
    {
        private List<TBean> listBean;
        private Dictionary<TKey, TBean> dicBean;

        protected abstract BeanBuilder GetBuilder();

        protected abstract TKey GetBeanKey(TBean bean);

        /// <summary>
        /// The first row whose key is id, or null.
        /// </summary>
        public TBean GetElementById(TKey id)
        {
            Load();
            TBean bean;
            dicBean.TryGetValue(id, out bean);
            return bean;
        }

        /// <summary>
        /// Every row, in the file's order.
        /// </summary>
        public IList<TBean> GetAllElement()
        {
            Load();
            return listBean;
        }

        private void Load()
        {
            if (listBean != null)
            {
                return;
            }
            listBean = new List<TBean>();
            dicBean = new Dictionary<TKey, TBean>();
            LocalBean builder = (LocalBean)GetBuilder();
            TextAsset table = Resources.Load<TextAsset>("Data/" + builder.GetFilename());
            string[] lines = System.Text.Encoding.UTF8.GetString(table.bytes).Replace("\r", "").Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                TBean bean = (TBean)builder.createBean();
                bean.Read(lines[i].Split('\t'));
                listBean.Add(bean);
                dicBean.TryAdd(GetBeanKey(bean), bean);
            }
        }
    }
}
