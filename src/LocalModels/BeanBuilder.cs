using System.Globalization;

namespace LocalModels
{
    /// <summary>
    /// Reads one row of a data table: each read takes the next field, in column order.
    /// </summary>
    public abstract class BeanBuilder
    {
        private string[] fields;
        private int index;

        internal bool Read(string[] row)
        {
            fields = row;
            index = 0;
            return readImpl();
        }

        protected abstract bool readImpl();

        protected int readInt()
        {
            return int.Parse(Next(), CultureInfo.InvariantCulture);
        }

        protected float readFloat()
        {
            return float.Parse(Next(), CultureInfo.InvariantCulture);
        }

        protected string readLocalString()
        {
            return Next();
        }

        private string Next()
        {
            return fields[index++].Trim();
        }
    }
}
