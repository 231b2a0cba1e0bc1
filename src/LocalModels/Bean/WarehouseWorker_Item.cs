/*
 * Holds one warehouse-worker row. readImpl fills the six properties by reading them one after
 * another from the LocalBean stream, createBean gives an empty instance for the next row, and
 * GetFilename returns data_file as the name of the source.
 */
using LocalModels;

namespace LocalModels.Bean
{
    public class WarehouseWorker_Item : LocalBean
    {

        public static readonly string data_file = "WarehouseWorker_Item";// 文件名相关常量
	public int Level { get; set; }//仓库工人等级
	public float WorkerAbility { get; set; }//搬运速率
	public int WorkerCount { get; set; }//搬运工人数量
	public float MoveSpeed { get; set; }//搬运速度
	public int Diamond { get; set; }//提升金额
	public float LevelUpSpend { get; set; }//资源消耗


        public WarehouseWorker_Item()
        {
        }

        protected override bool readImpl()
        {
                // Reads are positional, so this order of int, float, int, float, int, float must
                // match the stored row exactly, or every later field gets the wrong value.
                Level = (readInt());
	WorkerAbility = (readFloat());
	WorkerCount = (readInt());
	MoveSpeed = (readFloat());
	Diamond = (readInt());
	LevelUpSpend = (readFloat());
            return true;
        }

        public override LocalBean createBean()
        {
            return new WarehouseWorker_Item();
        }

        public override string GetFilename()
        {
            return WarehouseWorker_Item.data_file;
        }
    }
}
