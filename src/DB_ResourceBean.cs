/*
 * Holds one resource row and moves it between an SqliteDataReader, a positional constructor and an
 * object array. On reading, resourcePath, resourcePicturePath and data pass through
 * StringUtils.AESDncrypt, so those properties hold decrypted text, while every other column is
 * copied as stored. Each column is null-checked, and a NULL leaves the default. GetData returns
 * the properties without Id, and the all-arguments constructor sets neither Weight nor Reserved1.
 */
using Mono.Data.Sqlite;

/// <summary>
/// 资源Bean
/// </summary>
public class DB_ResourceBean
{
    public DB_ResourceBean()
    {

    }

    /// <summary>
    /// Every value passed here is stored as given with no decryption, unlike the reader
    /// constructor. Weight and Reserved1 are not parameters and stay at 0 and null.
    /// </summary>
    public DB_ResourceBean(long id, string resourceName, string resourceType, string smallClass, string resourcePath, string resourcePicturePath, int status, string description, string data,
            string customName, string sceneType, string smallSceneType, string assetTheme, string introduceScenePicturePathOne, string introduceScenePicturePathTwo, string introduceScenePicturePathThree, string introduceSceneText)
    {
        Id = id;
        ResourceName = resourceName;
        ResourceType = resourceType;
        SmallClass = smallClass;
        ResourcePath = resourcePath;
        ResourcePicturePath = resourcePicturePath;
        this.SceneType = sceneType;
        this.SmallSceneType = smallSceneType;
        Status = status;
        Description = description;
        Data = data;
        CustomName = customName;
        this.AssetTheme = assetTheme;
        this.IntroduceScenePicturePathOne = introduceScenePicturePathOne;
        this.IntroduceScenePicturePathTwo = introduceScenePicturePathTwo;
        this.IntroduceScenePicturePathThree = introduceScenePicturePathThree;
        this.IntroduceSceneText = introduceSceneText;
    }

    /// <summary>
    /// The query must select all nineteen columns named below, because each is looked up by name.
    /// </summary>
    public DB_ResourceBean(SqliteDataReader reader)
    {
        if (!reader.IsDBNull(reader.GetOrdinal("ID")))
        {
            Id = reader.GetInt64(reader.GetOrdinal("ID"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("resourceName")))
        {
            ResourceName = reader.GetString(reader.GetOrdinal("resourceName"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("resourceType")))
        {
            ResourceType = reader.GetString(reader.GetOrdinal("resourceType"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("smallClass")))
        {
            SmallClass = reader.GetString(reader.GetOrdinal("smallClass"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("resourcePath")))
        {
            // The stored value is decrypted before it is assigned. With no try/catch here, any
            // exception from AESDncrypt leaves this constructor.
            string encrypted = reader.GetString(reader.GetOrdinal("resourcePath"));
            ResourcePath = StringUtils.AESDncrypt(encrypted);
        }

        if (!reader.IsDBNull(reader.GetOrdinal("resourcePicturePath")))
        {
            string encrypted = reader.GetString(reader.GetOrdinal("resourcePicturePath"));
            ResourcePicturePath = StringUtils.AESDncrypt(encrypted);
        }

        if (!reader.IsDBNull(reader.GetOrdinal("status")))
        {
            Status = reader.GetInt32(reader.GetOrdinal("status"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("data")))
        {
            // data is decrypted the same way. description and customName below are read as plain
            // text.
            string encrypted = reader.GetString(reader.GetOrdinal("data"));
            Data = StringUtils.AESDncrypt(encrypted);
        }

        if (!reader.IsDBNull(reader.GetOrdinal("description")))
        {
            Description = reader.GetString(reader.GetOrdinal("description"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("customName")))
        {
            CustomName = reader.GetString(reader.GetOrdinal("customName"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("weight")))
        {
            Weight = reader.GetInt32(reader.GetOrdinal("weight"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("sceneType")))
        {
            this.SceneType = reader.GetString(reader.GetOrdinal("sceneType"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("smallSceneType")))
        {
            this.SmallSceneType = reader.GetString(reader.GetOrdinal("smallSceneType"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("assetTheme")))
        {
            this.AssetTheme = reader.GetString(reader.GetOrdinal("assetTheme"));
        }

        // These column names start with SceneIntroduce, while the properties start with
        // IntroduceScene. A column rename has to be matched in these string literals.
        if (!reader.IsDBNull(reader.GetOrdinal("SceneIntroducePicturePathOne")))
        {
            IntroduceScenePicturePathOne = reader.GetString(reader.GetOrdinal("SceneIntroducePicturePathOne"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("SceneIntroducePicturePathTwo")))
        {
            IntroduceScenePicturePathTwo = reader.GetString(reader.GetOrdinal("SceneIntroducePicturePathTwo"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("SceneIntroducePicturePathThree")))
        {
            IntroduceScenePicturePathThree = reader.GetString(reader.GetOrdinal("SceneIntroducePicturePathThree"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("SceneIntroduceText")))
        {
            IntroduceSceneText = reader.GetString(reader.GetOrdinal("SceneIntroduceText"));
        }

        if (!reader.IsDBNull(reader.GetOrdinal("reserved1")))
        {
            // Reserved1 has no parameter in the all-arguments constructor, so only an instance
            // built from a reader carries it.
            Reserved1 = reader.GetString(reader.GetOrdinal("reserved1"));
        }
    }

    public long Id { get; set; }

    public string ResourceName { get; set; }

    public string ResourceType { get; set; }

    public string ResourcePath { get; set; }

    public string SmallClass { get; set; }

    public string SceneType { get; set; }

    public string SmallSceneType { get; set; }

    public string AssetTheme { get; set; }

    public string Reserved1 { get; set; }

    public string ResourcePicturePath { get; set; }

    public string IntroduceScenePicturePathOne { get; set; }

    public string IntroduceScenePicturePathTwo { get; set; }

    public string IntroduceScenePicturePathThree { get; set; }

    public string IntroduceSceneText { get; set; }

    public int Status { get; set; }

    public string Description { get; set; }

    public string Data { get; set; }

    public string CustomName { get; set; }

    public int Weight { get; set; }

    /// <summary>
    /// Returns eighteen values without Id, in an order that differs from the constructor's.
    /// ResourcePath comes before SmallClass, and Status comes before Data and Description. For
    /// example, index 2 is ResourcePath, index 9 is Weight, index 10 is Reserved1 and index 17 is
    /// IntroduceSceneText. The values are not re-encrypted, so an instance built from a reader
    /// yields decrypted paths and data.
    /// </summary>
    public object[] GetData()
    {
        object[] obj = new object[] { ResourceName, ResourceType, ResourcePath, SmallClass, ResourcePicturePath, Status, Data, Description, CustomName,
         Weight, Reserved1 ,this.SceneType,this.SmallSceneType,this.AssetTheme
        ,IntroduceScenePicturePathOne,IntroduceScenePicturePathTwo,IntroduceScenePicturePathThree,IntroduceSceneText};
        return obj;
    }

    /// <summary>
    /// Shows ResourcePath and ResourcePicturePath as held in memory, which is decrypted text for an
    /// instance built from a reader. Weight, Data, Description and the scene fields are left out.
    /// </summary>
    public override string ToString()
    {
        return string.Format("ID:{0},resourceName:{1},resourceType:{2},resourcePath:{3},resourcePicturePath:{4},status:{5},customName:{6}",
            Id, ResourceName, ResourceType, ResourcePath, ResourcePicturePath, Status, CustomName);
    }
}
