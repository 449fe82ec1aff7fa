/*
 * Contract for behaviours that export their state as a DataCollection and restore it.
 */
namespace Framework.DataHandling
{


    public interface ISavableBehaviour
    {

        DataCollection SaveData();

        void LoadData(DataCollection data);


    }
}
