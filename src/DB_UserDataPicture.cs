/*
 * Holds one picture row. The column-name constants are used both by the reader constructor and by
 * GetField. GetField lists the names in the same order as GetData lists the values, so the two
 * arrays pair up index by index for an insert that leaves ID out.
 */
using Mono.Data.Sqlite;

public class DB_UserDataPicture {

    public long id;
    public string name;
    public string source_path;
    public string shot_path;
    public string timer;
    public int status;
    public int weight;
    
    /// <summary>
    /// The reader constructor and GetField both use these names, so renaming a column here changes
    /// both places at once.
    /// </summary>
    private const string ID = "ID";
    private const string NAME = "name";
    private const string SOURCE_PATH = "source_path";
    private const string SHOT_PATH = "shot_path";
    private const string TIMER = "timer";
    private const string STATUS = "status";
    private const string WEIGHT = "weight";

    public DB_UserDataPicture() { }

    /// <summary>
    /// NULL columns are skipped, so those fields keep 0 or null.
    /// </summary>
    public DB_UserDataPicture(SqliteDataReader reader) {
        if (!reader.IsDBNull(reader.GetOrdinal(ID))) {
            id = reader.GetInt64(reader.GetOrdinal(ID));
        }
        if (!reader.IsDBNull(reader.GetOrdinal(NAME))) {
            name = reader.GetString(reader.GetOrdinal(NAME));
        }
        if (!reader.IsDBNull(reader.GetOrdinal(SOURCE_PATH))) {
            source_path = reader.GetString(reader.GetOrdinal(SOURCE_PATH));
        }
        if (!reader.IsDBNull(reader.GetOrdinal(SHOT_PATH))) {
            shot_path = reader.GetString(reader.GetOrdinal(SHOT_PATH));
        }
        if (!reader.IsDBNull(reader.GetOrdinal(TIMER))) {
            timer = reader.GetString(reader.GetOrdinal(TIMER));
        }
        if (!reader.IsDBNull(reader.GetOrdinal(STATUS))) {
            status = reader.GetInt32(reader.GetOrdinal(STATUS));
        }
        if (!reader.IsDBNull(reader.GetOrdinal(WEIGHT))) {
            weight = reader.GetInt32(reader.GetOrdinal(WEIGHT));
        }
    }

    public DB_UserDataPicture(string name,string source_path,string shot_path,string timer,int status,int weight) {
        this.name = name;
        this.source_path = source_path;
        this.shot_path = shot_path;
        this.timer = timer;
        this.status = status;
        this.weight = weight;
    }
    
    public object[] GetData() {
        object[] data = {
                name,
                source_path,
                shot_path,
                timer,
                status,
                weight
            };
        return data;
    }

    /// <summary>
    /// fields[i] names the column for GetData()[i]. For example, index 4 is "status", which pairs
    /// with the status value. ID is left out of both arrays.
    /// </summary>
    public static void GetField(out string[] fields) {
        fields = new string[] { NAME, SOURCE_PATH, SHOT_PATH, TIMER, STATUS, WEIGHT };
    }

}
