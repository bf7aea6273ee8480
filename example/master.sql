-- The master database (CatchFile/DB/master_v1.0.db) that the installed program ships: the built-in catalogue tables,
-- in their plainest working form. Program.Boot runs this file when the database is missing.

-- res_tab: the built-in assets, read by QESQLite (RightPanelCommon's category lists, search, themes). resourcePath,
-- resourcePicturePath and data hold AES text (StringUtils.AESEncrypt), read back by DB_ResourceBean.
CREATE TABLE IF NOT EXISTS res_tab ('ID' INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL, 'resourceName' TEXT, 'resourceType' TEXT, 'resourcePath' TEXT,
    'smallClass' TEXT, 'resourcePicturePath' TEXT, 'status' INTEGER, 'data' TEXT, 'description' TEXT, 'customName' TEXT, 'weight' INTEGER,
    'reserved1' TEXT, 'reserved2' TEXT, 'reserved3' TEXT, 'reserved4' TEXT, 'reserved5' TEXT, 'sceneType' TEXT, 'smallSceneType' TEXT,
    'assetTheme' TEXT, 'SceneIntroducePicturePathOne' TEXT, 'SceneIntroducePicturePathTwo' TEXT, 'SceneIntroducePicturePathThree' TEXT,
    'SceneIntroduceText' TEXT);
-- A built-in asset for each category the right panel's trees open: resourceType the AssetType (2 props, 5 indoor,
-- 3 characters, 10 effects), smallClass the category's AssetSmallType; assetTheme 1 lists the two characters under "主角"
-- too. resourcePath is the asset's name.
INSERT INTO res_tab (resourceName, resourceType, resourcePath, smallClass, status, customName, weight, assetTheme) VALUES
    ('住宅楼', '2', 'x69FaUrj4ZjhnRUJhQ1q0A==', '1', 1, '住宅楼', 1, '0'),
    ('长椅', '2', '2tVhFfx3kqros7ZUq0oDKg==', '5', 1, '长椅', 1, '0'),
    ('盆栽', '2', '97qEEdcjzL6bMOhTukvbDQ==', '7', 1, '盆栽', 1, '0'),
    ('餐椅', '2', 'InxkFbhWYV/B4Tmpq7AnMw==', '11', 1, '餐椅', 1, '0'),
    ('炒锅', '2', '+k2nJCgKjLkSbuG6J0Yx2Q==', '29', 1, '炒锅', 1, '0'),
    ('饼干', '2', 'KVBVHt5FoFrccX7qBxvKFw==', '45', 1, '饼干', 1, '0'),
    ('木剑', '2', 'ABqxff7eQbMC5tuJ5eihng==', '48', 1, '木剑', 1, '0'),
    ('足球', '2', 'g1Y+0HfqLVcRwJKZa1UzeA==', '49', 1, '足球', 1, '0'),
    ('轿车', '2', 'ESH4Rxe6u1byAU6F50PH2Q==', '50', 1, '轿车', 1, '0'),
    ('手机', '2', '4JUdfE5UxGDJr7qJo9Sd5A==', '65', 1, '手机', 1, '0'),
    ('听诊器', '2', 'VnfGnIyhzr000r5H7GobQg==', '68', 1, '听诊器', 1, '0'),
    ('烧杯', '2', '7hELxaQ3JoHu/Fz/iuwavg==', '69', 1, '烧杯', 1, '0'),
    ('公寓', '5', 'qDeWioU9Vz5sJP+GQC2IeA==', '1', 1, '公寓', 1, '0'),
    ('树', '5', 'ENoinIApICANVS0SOiU4aQ==', '6', 1, '树', 1, '0'),
    ('男人', '3', 'I6MDPGUagw9MW+gpt83mCA==', '1', 1, '男人', 1, '1'),
    ('女人', '3', 'QK1DpvX41ZJ6y/SrtcSqfA==', '2', 1, '女人', 1, '1'),
    ('烟雾', '10', 'm7zTttNNys+ia9JZYhaaPA==', '1', 1, '烟雾', 1, '0');

-- clothing_table: the wardrobe (DB_ClothingTable). charactortype is MenType (1 woman, 2 man); suitBingType 1 hair,
-- 2 top, 3 trousers, 4 shoes; suitType the sub-class + 1; clothingSort the 1-based place in its slot; clothingName
-- the garment's path under the character; reserved1 the name shown. An isSuit 1 row puts on suitHairStyle/
-- suitClothing/suitTrousers/suitShoe at once. A woman: 7 hair styles, 18 tops, a skirt and 17 trousers, flats and
-- boots (her default outfit is 7/18/18/2); a man: 8 hair styles, 6 tops, 16 trousers, shoes (default 8/6/16/1).
CREATE TABLE IF NOT EXISTS clothing_table (id INTEGER PRIMARY KEY, charactortype INTEGER, clothingName TEXT, imagName TEXT,
    clothingSort INTEGER, isSuit INTEGER, suitBingType INTEGER, suitType INTEGER, status INTEGER,
    suitHairStyle TEXT, suitClothing TEXT, suitTrousers TEXT, suitShoe TEXT, decoration TEXT, reserved1 TEXT);
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 18)
INSERT INTO clothing_table (id, charactortype, clothingName, imagName, clothingSort, isSuit, suitBingType, suitType, status, reserved1)
          SELECT 100 + i, 1, 'hairStyle/hair' || i, 'nv_hair' || i, i, 0, 1, 1, 1, '发型' || i FROM n WHERE i <= 7
UNION ALL SELECT 200 + i, 1, 'sleeve/shirt' || i, 'nv_shirt' || i, i, 0, 2, 1, 1, '上衣' || i FROM n
UNION ALL SELECT 300 + i, 1, CASE i WHEN 1 THEN 'pants/skirt1' ELSE 'longpants/pants' || i END, 'nv_pants' || i, i, 0, 3, CASE i WHEN 1 THEN 3 ELSE 2 END, 1, '下装' || i FROM n
UNION ALL SELECT 400 + i, 1, CASE i WHEN 1 THEN 'shoe/flats1' ELSE 'longshoe/boots2' END, 'nv_shoes' || i, i, 0, 4, i, 1, '鞋' || i FROM n WHERE i <= 2
UNION ALL SELECT 500 + i, 2, 'hairStyle/hair' || i, 'nan_hair' || i, i, 0, 1, 1, 1, '发型' || i FROM n WHERE i <= 8
UNION ALL SELECT 600 + i, 2, 'sleeve/shirt' || i, 'nan_shirt' || i, i, 0, 2, 1, 1, '上衣' || i FROM n WHERE i <= 6
UNION ALL SELECT 700 + i, 2, 'longpants/pants' || i, 'nan_pants' || i, i, 0, 3, 2, 1, '裤子' || i FROM n WHERE i <= 16
UNION ALL SELECT 800 + i, 2, 'shoe/shoes' || i, 'nan_shoes' || i, i, 0, 4, 1, 1, '鞋' || i FROM n WHERE i <= 1;
INSERT INTO clothing_table VALUES (51, 1, NULL, 'nv_suit1', 1, 1, 0, 0, 1, '2', '2', '2', '2', NULL, '冬装');
-- The garments of the default outfits a non-member may keep (PeopleDressControl.OnConfirmBtn; by clothingSort a woman's
-- hair 7, tops 11/18, trousers 15/18, shoes 1/2, a man's hair 8, top 6, trousers 11/16, shoes 1) have SetClothState's free ids.
UPDATE clothing_table SET id = CASE id WHEN 107 THEN 19 WHEN 211 THEN 24 WHEN 218 THEN 34 WHEN 315 THEN 42 WHEN 318 THEN 354
    WHEN 401 THEN 355 WHEN 402 THEN 8 WHEN 508 THEN 373 WHEN 606 THEN 245 WHEN 711 THEN 370 WHEN 716 THEN 238 WHEN 801 THEN 428 ELSE id END;

-- action_table: the action and face presets of the right panel (DB_ActionBean). profession_type 1 (commonly);
-- action_type 1 walk, 2 run, 3 sit, 4 stand, 5 lie, 6 face; na_action_id/nv_action_id the male/female animator
-- value; personType 1 adult, 2 teenager; layer 0 rows are listed.
CREATE TABLE IF NOT EXISTS action_table (ID INTEGER PRIMARY KEY, action_name TEXT, na_action_id INTEGER, nv_action_id INTEGER,
    status INTEGER, description TEXT, action_picturePath TEXT, custom_name TEXT, profession_type INTEGER,
    action_type INTEGER, weight INTEGER, layer INTEGER, personType INTEGER);
INSERT INTO action_table VALUES (1, '散步', 101, 201, 1, NULL, NULL, NULL, 1, 1, 1, 0, 1);
INSERT INTO action_table VALUES (2, '慢跑', 102, 202, 1, NULL, NULL, NULL, 1, 2, 1, 0, 1);
INSERT INTO action_table VALUES (3, '坐椅子', 103, 203, 1, NULL, NULL, NULL, 1, 3, 1, 0, 1);
INSERT INTO action_table VALUES (4, '站立', 104, 204, 1, NULL, NULL, NULL, 1, 4, 1, 0, 1);
INSERT INTO action_table VALUES (5, '平躺', 105, 205, 1, NULL, NULL, NULL, 1, 5, 1, 0, 1);
INSERT INTO action_table VALUES (6, '少年散步', 301, 401, 1, NULL, NULL, NULL, 1, 1, 2, 0, 2);
INSERT INTO action_table VALUES (7, '微笑', 11, 21, 1, NULL, NULL, NULL, 1, 6, 1, 0, 1);
INSERT INTO action_table VALUES (8, '少年微笑', 31, 41, 1, NULL, NULL, NULL, 1, 6, 2, 0, 2);
