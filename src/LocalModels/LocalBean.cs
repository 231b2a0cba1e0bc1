namespace LocalModels
{
    /// <summary>
    /// A row of a data table; GetFilename names the table's file under Resources/Data.
    /// </summary>
    public abstract class LocalBean : BeanBuilder
    {
        public abstract LocalBean createBean();

        public abstract string GetFilename();
    }
}
