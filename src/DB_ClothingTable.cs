/*
 * Maps one clothing row from an SqliteDataReader onto properties, and flattens them back into an
 * object array in the same column order. Every column is null-checked before it is read, so a NULL
 * leaves that member at 0 or null. The reader must be on a row, and its query must select each
 * column named here.
 */
using System;
using Mono.Data.Sqlite;


public class DB_ClothingTable
{
    public DB_ClothingTable() { }

    /// <summary>
    /// Columns are looked up by name, so the order of these reads does not matter. Only the names
    /// must match the query's column names.
    /// </summary>
    public DB_ClothingTable( SqliteDataReader reader)
    {
        if (!reader.IsDBNull(reader.GetOrdinal("id")))
            this.id = reader.GetInt64(reader.GetOrdinal("id"));
        if (!reader.IsDBNull(reader.GetOrdinal("charactortype")))
            this.charactorType = reader.GetInt32(reader.GetOrdinal("charactortype"));
        if (!reader.IsDBNull(reader.GetOrdinal("clothingName")))
            this.clothingName = reader.GetString(reader.GetOrdinal("clothingName"));
        if (!reader.IsDBNull(reader.GetOrdinal("imagName")))
            this.imagName = reader.GetString(reader.GetOrdinal("imagName"));
        if (!reader.IsDBNull(reader.GetOrdinal("clothingSort")))
            this.clothingSort = reader.GetInt32(reader.GetOrdinal("clothingSort"));
        if (!reader.IsDBNull(reader.GetOrdinal("isSuit")))
            this.isSuit = reader.GetInt32(reader.GetOrdinal("isSuit"));
        if (!reader.IsDBNull(reader.GetOrdinal("suitBingType")))
            this.suitBingType = reader.GetInt32(reader.GetOrdinal("suitBingType"));
        if (!reader.IsDBNull(reader.GetOrdinal("suitType")))
            this.suitType = reader.GetInt32(reader.GetOrdinal("suitType"));
        if (!reader.IsDBNull(reader.GetOrdinal("status")))
            this.status = reader.GetInt32(reader.GetOrdinal("status"));
        if (!reader.IsDBNull(reader.GetOrdinal("suitHairStyle")))
            this.suitHairStyle = reader.GetString(reader.GetOrdinal("suitHairStyle"));
        if (!reader.IsDBNull(reader.GetOrdinal("suitClothing")))
            this.suitClothing = reader.GetString(reader.GetOrdinal("suitClothing"));
        if (!reader.IsDBNull(reader.GetOrdinal("suitTrousers")))
            this.suitTrousers = reader.GetString(reader.GetOrdinal("suitTrousers"));
        if (!reader.IsDBNull(reader.GetOrdinal("suitShoe")))
            this.suitShoe = reader.GetString(reader.GetOrdinal("suitShoe"));
        if (!reader.IsDBNull(reader.GetOrdinal("decoration")))
            this.decoration = reader.GetString(reader.GetOrdinal("decoration"));
        // ClothName has no column of its own. It takes the reserved1 column, and GetData returns
        // it last, after decoration.
        if (!reader.IsDBNull(reader.GetOrdinal("reserved1")))
            this.ClothName = reader.GetString(reader.GetOrdinal("reserved1"));

    }

    //   1  id  BIGINT    


    public long id { get; set; }
    //  2 charactorType INT  1儿童 2少年 3青年 4中年
    public int charactorType { get; set; }

    //  3clothingName  varchar



    public string clothingName { get; set; }
    //4imgName         String     


    public string imagName { get; set; }
    //  5 clothingSort   int     1上衣 2 下衣 3套装头饰 4 套装上衣 5套装下衣 6 鞋子 7装饰品

    public int clothingSort { get; set; }

    //6isSuit   int  //是否是套装 0是套装 1不是套装
    public int isSuit { get; set; }
    //7suitBingType        int
    public int suitBingType { get; set; }

    //8suitType   int    //是否绑定动作 1是绑定 2不绑定  
    public int suitType { get; set; }
    //9status  int        //是否可用 -1不可用 1可用  
    public int status { get; set; }
    //10suitHairStyle   varchar  /*发型 */
    public string suitHairStyle { get; set; }
    // 11suitClothing   varchar /*上衣*/
    public string suitClothing { get; set; }
    //12 suitTrousers    varchar /* 裤子*/

    public string suitTrousers { get; set; }
    //13  suitShoe    varchar /* 鞋子*/

    public string suitShoe { get; set; }
    //14 decoration   varchar /* 装饰品*/

    public string decoration { get; set; }
    /// <summary>
    /// It is filled only from reserved1, and is the one property without a numbered column note.
    /// </summary>
    public string ClothName { get; set; }
  
    /// <summary>
    /// Returns all fifteen values in the order the reader constructor reads them, with id at index
    /// 0. For example, index 4 is clothingSort, index 8 is status and index 14 is ClothName. Unlike
    /// the project and resource classes, this array includes id.
    /// </summary>
    public object[] GetData()
    {
        object[] obj = new object[] {id, charactorType, clothingName ,imagName, clothingSort, isSuit,  suitBingType,  suitType,  status,  suitHairStyle,  suitClothing,  suitTrousers,suitShoe,
        decoration,ClothName};
        return obj;
    }
}
