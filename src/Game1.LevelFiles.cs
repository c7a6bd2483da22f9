/*
 * Manages the level files kept in local storage: it checks and records whether a saved level map
 * has been completed, loads a map's tile layers and fireball objects into the game fields, and
 * saves the rendered map image as a PNG. Completion is stored in levelSelect as an encrypted MD5
 * of the map file's text. isLevelFinished recomputes that value from the current file and compares
 * it, so any edit to the file after setLevelFinished makes the level count as unfinished.
 * publishLevelAsync relies on that check before it publishes a level or asks for a name. Level
 * numbers passed to the file methods are 1-based, while levelSelect is indexed from 0.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using System.Xml;
using PCLStorage;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Crocs_World_Construction_Kit
{
    public partial class Game1
    {
        /// <summary>
        /// Takes a 0-based index into levelSelect, and the level file is checked as i + 1. For
        /// example, i = 0 checks level1.map.
        /// </summary>
        private async void publishLevelAsync(int i)
        {
            if (IsConnectedToInternet())
            {
                // Only a level whose stored hash matches its current file can be published.
                // Otherwise a two-button message box asks the player to complete the level first.
                if (await isLevelFinished(i + 1))
                {
                    // A level that still has the default name is not published. Instead the text
                    // box opens with the current name so the player can rename it, and
                    // textBoxSelectedLevel records the level, 1-based, that the box is for.
                    if (levelSelect[i].name != loader.GetText(Resource.String.default_levelname))
                    {
                        menustate = 4;
                        showRewardedAd();
                        publishLevel(i + 1);
                    }
                    else
                    {
                        textBoxSelectedLevel = i + 1;
                        ShowTextbox(loader.GetText(Resource.String.level_name_publish_dialog_title),
                            levelSelect[i].name);
                    }
                }
                else
                {
                    showMessageBox = 2;
                    messageBoxNumberButtons = 2;
                    // messageBoxSelectedItem keeps the 0-based index, unlike textBoxSelectedLevel,
                    // which is 1-based.
                    messageBoxSelectedItem = i;
                    messageBoxButton1Text = loader.GetText(Resource.String.complete_level_ok);
                    messageBoxButton2Text = loader.GetText(Resource.String.complete_level_cancel);
                    // Regex.Unescape turns escape sequences stored in the resource text, such as
                    // \n, into the real characters.
                    messageBoxText = Regex.Unescape(loader.GetText(Resource.String.complete_level_text));
                }
            }
            else
            {
                showNoInternetBox();
            }
        }

        /// <summary>
        /// level is 1-based. Returns true only when the stored string equals the encrypted MD5 of
        /// the file text just read. A missing file or any read error returns false.
        /// </summary>
        private async Task<bool> isLevelFinished(int level)
        {
            String salted = "YOUR_SALT_HERE";
            // The salt must be the same as the one in setLevelFinished, or the stored value and
            // the recomputed value can never match.
            Security crypto = new Security(salted);

            // if there is no md5 sum at all, no one finished the level
            if (levelSelect[level - 1].levelUnlockedString == null)
            {
                return false;
            }

            try
            {
                // generate md5 sum of current level and compare with local listed ones
                IFile file = await FileSystem.Current.LocalStorage.GetFileAsync("level" + level + ".map");
                using (Stream fileStream = await file.OpenAsync(PCLStorage.FileAccess.Read))
                {
                    String xmlstring;
                    using (var streamReader = new StreamReader(fileStream))
                    {
                        xmlstring = streamReader.ReadToEnd();
                    }
                    // The hash covers the whole file text, so any later change to the map, even
                    // whitespace, makes the level unfinished.
                    if (levelSelect[level-1].levelUnlockedString == crypto.encrypt(crypto.ComputeMD5(xmlstring)))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // file doesn't exist
                return false;
            }
            return false;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and the levelSelect entry is
        /// updated only after the file read finishes. Any error, including a missing file, is
        /// ignored and leaves the entry unchanged.
        /// </summary>
        private async void setLevelFinished(int level)
        {
            String salted = "YOUR_SALT_HERE";
            Security crypto = new Security(salted);

            try
            {
                IFile file = await FileSystem.Current.LocalStorage.GetFileAsync("level" + level + ".map");
                using (Stream fileStream = await file.OpenAsync(PCLStorage.FileAccess.Read))
                {
                    String xmlstring;
                    using (var streamReader = new StreamReader(fileStream))
                    {
                        xmlstring = streamReader.ReadToEnd();
                    }
                    levelSelect[level-1].levelUnlocked = true;
                    levelSelect[level-1].levelUnlockedString = crypto.encrypt(crypto.ComputeMD5(xmlstring));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scans column posX upward from posY to row 0 on the given layer. The starting cell itself
        /// counts.
        /// </summary>
        bool isTileAbove(int posX, int posY, int layer, int TileID)
        {
            for (int i = posY; i >= 0; i--)
            {
                if (getEditorGID(posX, i, layer) == TileID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Scans column posX downward from posY through mapHeight - 1, including the starting cell.
        /// </summary>
        bool isTileBelow(int posX, int posY, int layer, int TileID)
        {
            for (int i = posY; i < mapHeight; i++)
            {
                if (getEditorGID(posX, i, layer) == TileID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A hinge is rejected when layer 1 has a hinge at or above the cell and a spikeball at or
        /// below it in the same column. For example, a hinge at row 2 and a spikeball at row 8 make
        /// row 5 invalid.
        /// </summary>
        bool validPositionForHinge(int posX, int posY)
        {
            if (isTileAbove(posX, posY, 1, const_IDHinge) && isTileBelow(posX, posY, 1, const_IDSpikeball))
                return false;
            return true;
        }

        /// <summary>
        /// level chooses the file: a positive value loads levelN.map, 0 loads level.map, and -1
        /// loads level plus idString plus .map. Any read or parse error returns false. If the error
        /// happens before the map element is read, mapWidth and mapHeight stay 0. Each call
        /// replaces objectData with 1024 new entries.
        /// </summary>
        bool loadLevelData(int level, String idString)
        {
            mapWidth = 0;
            mapHeight = 0;

            levelObjID = idString;
            byte[] gidDecodedMapTileLayer1 = new byte[100];
            byte[] gidDecodedMapTileLayer2 = new byte[100];
            byte[] gidDecodedMapTileLayer0 = new byte[100];
            byte[] gidDecodedMapTileLayer3 = new byte[100];

            objectData = new ObjectData[1024];

            for (int i = 0; i < objectData.Length; i++)
            {
                objectData[i] = new ObjectData();
            }

            // parse the local XML file
            try
            {
                // get local storage
                String localStorage = FileSystem.Current.LocalStorage.Path;
                // get correct path

                String levelPath = localStorage + "/level" + level + ".map";
                if (level == 0)
                    levelPath = localStorage + "/level.map";
                if (level == -1)
                    levelPath = localStorage + "/level" + idString + ".map";

                // parse level
                using XmlReader r = XmlReader.Create(levelPath, new XmlReaderSettings() { DtdProcessing = DtdProcessing.Ignore });
                while (r.Read())
                {
                    if (r.NodeType == XmlNodeType.Element && r.Name == "map")
                    {
                        mapWidth = Convert.ToInt32(r.GetAttribute("width"));
                        mapHeight = Convert.ToInt32(r.GetAttribute("height"));
                        worldSelected = Convert.ToInt32(r.GetAttribute("world"));
                        worldType = worldSelected;
                    }
                    if (r.NodeType == XmlNodeType.Element && r.Name == "layer")
                    {
                        String layerName = r.GetAttribute("name");
                        // After a layer element, the reader moves forward to the data element and
                        // then to its text node. That text is base64 data in which each byte is
                        // one tile ID.
                        while (!(r.NodeType == XmlNodeType.Element && r.Name == "data"))
                            r.Read();
                        while (r.NodeType != XmlNodeType.Text)
                            r.Read();
                        if (layerName == "Decoration")
                        {
                            gidDecodedMapTileLayer2 = Convert.FromBase64String(r.Value);
                        }
                        if (layerName == "Platform")
                        {
                            gidDecodedMapTileLayer3 = Convert.FromBase64String(r.Value);
                        }
                        else if (layerName == "Ebene2")
                        {
                            gidDecodedMapTileLayer1 = Convert.FromBase64String(r.Value);
                        }
                        else if (layerName == "Ebene1")
                        {
                            gidDecodedMapTileLayer0 = Convert.FromBase64String(r.Value);
                        }
                    }
                    if (r.NodeType == XmlNodeType.Element && r.Name == "objectdatafireball")
                    {
                        int x = Convert.ToInt32(r.GetAttribute("x"));
                        int y = Convert.ToInt32(r.GetAttribute("y"));
                        // Fireball settings are written into layerObjectData at cell x, y and
                        // tagged as type 40. layerObjectData is not cleared here, so entries from
                        // an earlier load remain.
                        layerObjectData[x, y].typ = 40;
                        layerObjectData[x, y].length = Convert.ToInt32(r.GetAttribute("length"));
                        layerObjectData[x, y].degrees = Convert.ToInt32(r.GetAttribute("degrees"));
                        layerObjectData[x, y].direction = Convert.ToInt32(r.GetAttribute("direction"));
                    }
                }
                // All three fields are recreated at MAXWIDTH by MAXHEIGHT by numberLayers. Only
                // the first mapWidth by mapHeight cells are filled, and the rest stay 0.
                gameField = new int[MAXWIDTH, MAXHEIGHT, numberLayers];
                editorGameField = new int[MAXWIDTH, MAXHEIGHT, numberLayers];
                gameFieldType = new int[MAXWIDTH, MAXHEIGHT, numberLayers];
                for (int i = 0; i < mapWidth; i++)
                {
                    for (int j = 0; j < mapHeight; j++)
                    {
                        // Layer bytes are stored row by row, so cell (i, j) is at i + j *
                        // mapWidth. For example, with mapWidth 20, cell (3, 2) is byte 43.
                        gameField[i, j, 0] = gidDecodedMapTileLayer0[i + j * mapWidth];
                        gameField[i, j, 1] = gidDecodedMapTileLayer1[i + j * mapWidth];
                        gameField[i, j, 2] = gidDecodedMapTileLayer2[i + j * mapWidth];
                        gameField[i, j, 3] = gidDecodedMapTileLayer3[i + j * mapWidth];
                        if (editorMode)
                        {
                            editorGameField[i, j, 0] = gidDecodedMapTileLayer0[i + j * mapWidth];
                            editorGameField[i, j, 1] = gidDecodedMapTileLayer1[i + j * mapWidth];
                            // In the editor copy, any nonzero tile on layer 1 becomes
                            // const_firstWater, so that layer shows a single water tile wherever
                            // the level has one. gameField keeps the original IDs.
                            if (editorGameField[i, j, 1] != 0)
                                editorGameField[i, j, 1] = const_firstWater;
                            editorGameField[i, j, 2] = gidDecodedMapTileLayer2[i + j * mapWidth];
                            editorGameField[i, j, 3] = gidDecodedMapTileLayer3[i + j * mapWidth];
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes mSpriteMap at its full width and height to mapN.png in local storage, replacing
        /// any existing file.
        /// </summary>
        private async void writeMapTextureAsync(int mLevel)
        {
            IFolder rootFolder = FileSystem.Current.LocalStorage;
            // The file is created first and then fetched by name, so GetFileAsync always finds it.
            await rootFolder.CreateFileAsync("map" + mLevel + ".png", CreationCollisionOption.ReplaceExisting);
            IFile file = await rootFolder.GetFileAsync("map" + mLevel + ".png");
            using (Stream fileStream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
            {
                // convert image here
                mSpriteMap.SaveAsPng(fileStream, mSpriteMap.Width, mSpriteMap.Height);
                fileStream.Dispose();
            }

        }
    }
}
