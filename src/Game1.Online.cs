/*
 * Fetches and shows the online level list, downloads level maps and their preview images from S3,
 * publishes local levels, and sends ratings and analytics to a web server, all as parts of the
 * Game1 class. loadOnlineLevelSelectScreen parses a semicolon-separated server reply into
 * levelSelectOnline entries with screen rectangles. It then starts loadMapTextureFromAWS for each
 * entry so previews fill in in the background. publishLevel and getLevelFromS3 pair up: a
 * published level is stored under its guid plus version, and that same key is what a download asks
 * for. Ratings live in the shared ratingsTupel array: newRating marks entries, saveRatingToServer
 * sends them, and UnloadContent writes them to settings.xml together with the level list.
 */
using Android.Gms.Ads;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Crocs_World_Construction_Kit
{
    public partial class Game1 : Game
    {
        #region Level selection
        /// <summary>
        /// Builds the online level list for one query; mode picks the server script, and index is
        /// passed on as the i parameter (mode 3 sends none). On success menustate becomes 6. On a
        /// non-OK status or any exception, including a malformed number in the reply, it falls back
        /// to 0. Without a connection it becomes 7 and a notice is shown. Because the method is
        /// async void, callers cannot await it and see its result only through menustate and
        /// levelSelectOnline.
        /// </summary>
        private async void loadOnlineLevelSelectScreen(int mode, int index)
        {
            if (!IsConnectedToInternet())
            {
                this.menustate = 7;
                showNoInternetBox();
            }
            else
            {
                try
                {
                    #region clean up
                    // Resets the scroll state so the new list starts at its top instead of keeping
                    // the drag offset of the previous page.
                    dragStartY = 0;
                    dragLastY = 0;
                    dragSpeedY = 0;
                    dragOffsetY = 0;
                    dragTime = 0;


                    #endregion

                    onlineLevelMode = mode;

                    string[] values;
                    // setup web request
                    string url = "" + urlAWS + "/getlevels.php?i=" + index + "&fv=4";
                    // Any mode other than 2 to 6 keeps the getlevels.php address set above; mode 4
                    // escapes both search strings, treating null as empty.
                    if (mode == 2)
                        url = "" + urlAWS + "/getlevels2.php?i=" + index + "&fv=4";
                    else if (mode == 3)
                        url = "" + urlAWS + "/getlevels3.php?fv=4";
                    else if (mode == 4)
                        url = "" + urlAWS + "/searchlevels.php?mapid=" + Uri.EscapeDataString(searchStringMapID ?? "") + "&name=" + Uri.EscapeDataString(searchStringLevelname ?? "") + "&i=" + index + "&fv=4";
                    else if (mode == 5)
                        url = "" + urlAWS + "/getlevels4.php?i=" + index + "&fv=4";
                    else if (mode == 6)
                        url = "" + urlAWS + "/getlevels5.php?i=" + index + "&fv=4";

                    System.Net.Http.HttpRequestMessage message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);

                    message.Headers.Add("UserAgent", "Crocs World app client");

                    // read response
                    System.Net.Http.HttpResponseMessage response = await new System.Net.Http.HttpClient().SendAsync(message, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);
                    // A non-OK reply leaves levelSelectOnline as it was and returns to menustate 0
                    // without reading the body.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        this.menustate = 0;
                        return;
                    }
                    string all = await response.Content.ReadAsStringAsync();
                    // The reply is a flat list of fields split on ';', five per level in the order
                    // guid, name, votes, number of votes, version.
                    values = all.Split(';');
                    // One slot per full record plus one extra slot at the end for the page-back
                    // box. For example, a reply of two records ending in ';' splits into 11
                    // values, giving (11 - 1) / 5 + 1 = 3 slots: two levels and the box.
                    levelSelectOnline = new LevelSelectClass[((values.Length - 1) / 5) + 1];
                    for (int i = 0; i < levelSelectOnline.Length; i++)
                    {
                        levelSelectOnline[i] = new LevelSelectClass();
                        // Only the real level slots read fields; the last slot keeps a null name
                        // and guid and gets only rectangles.
                        if (i < levelSelectOnline.Length - 1)
                        {
                            levelSelectOnline[i].name = values[(i * 5) + 1];
                            levelSelectOnline[i].guid = values[(i * 5)];
                            int votes = Int32.Parse(values[(i * 5) + 2]);
                            int numvotes = Int32.Parse(values[(i * 5) + 3]);
                            // With no votes the divisor becomes 1, avoiding a division by zero, so
                            // the rating is then just votes times 100.
                            if (numvotes == 0)
                                numvotes = 1;
                            // Rating is the average vote scaled by 100 and truncated; 7 votes over
                            // 2 voters gives 3.5 * 100 = 350.
                            levelSelectOnline[i].rating = (int)(((float)votes / numvotes) * 100);
                            levelSelectOnline[i].version = Int32.Parse(values[(i * 5) + 4]);
                        }
                        // Rows are laid out in list coordinates, centered horizontally and spaced
                        // 1.3 background heights apart, so row i starts at i * height *
                        // scaleFactor * 1.3; scrolling is applied later through the get methods of
                        // LevelSelectClass.
                        levelSelectOnline[i].rect = new Rectangle((int)(((float)mCanvasWidth * 0.5f) - (mSpriteLevelSelectBackground.Width * scaleFactor * 0.5f)), (int)(i * mSpriteLevelSelectBackground.Height * scaleFactor * 1.3f), (int)(mSpriteLevelSelectBackground.Width * scaleFactor), (int)(mSpriteLevelSelectBackground.Height * scaleFactor));
                        // Edit, play and publish buttons sit at 28% of the row height, placed in
                        // from the row's right edge by 2.25, 1.15 and 1.2 of their own sprite
                        // widths.
                        levelSelectOnline[i].rectButtonEdit = new Rectangle((int)(levelSelectOnline[i].rect.X + levelSelectOnline[i].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor * 2.25f), (int)(levelSelectOnline[i].rect.Y + levelSelectOnline[i].rect.Height * 0.28f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
                        levelSelectOnline[i].rectButtonPlay = new Rectangle((int)(levelSelectOnline[i].rect.X + levelSelectOnline[i].rect.Width - mSpriteLevelSelectButtonBig.Width * scaleFactor * 1.15f), (int)(levelSelectOnline[i].rect.Y + levelSelectOnline[i].rect.Height * 0.28f - mSpriteLevelSelectButtonBig.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButtonBig.Width * scaleFactor), (int)(mSpriteLevelSelectButtonBig.Height * scaleFactor));

                        // The star container is centered under the play button, at 73% of the row
                        // height.
                        levelSelectOnline[i].rectStarContainer = new Rectangle((int)(levelSelectOnline[i].rectButtonPlay.X + levelSelectOnline[i].rectButtonPlay.Width * 0.5f - mSpriteStarContainer.Width * scaleFactor * 0.5f), (int)(levelSelectOnline[i].rect.Y + levelSelectOnline[i].rect.Height * 0.73f - mSpriteStarContainer.Height * scaleFactor * 0.5f), (int)(mSpriteStarContainer.Width * scaleFactor), (int)(mSpriteStarContainer.Height * scaleFactor));

                        levelSelectOnline[i].rectButtonPublish = new Rectangle((int)(levelSelectOnline[i].rect.X + levelSelectOnline[i].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor * 1.2f), (int)(levelSelectOnline[i].rect.Y + levelSelectOnline[i].rect.Height * 0.28f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
                        // Delete shares publish's x position but sits lower, at 72% of the row
                        // height.
                        levelSelectOnline[i].rectButtonDelete = new Rectangle((int)(levelSelectOnline[i].rect.X + levelSelectOnline[i].rect.Width - mSpriteLevelSelectButton.Width * scaleFactor * 1.2f), (int)(levelSelectOnline[i].rect.Y + levelSelectOnline[i].rect.Height * 0.72f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelSelectButton.Width * scaleFactor), (int)(mSpriteLevelSelectButton.Height * scaleFactor));
                        levelSelectOnline[i].rectButtonTextEdit = new Rectangle((int)(levelSelectOnline[i].rect.X + levelSelectOnline[i].rect.Width * 0.48f), levelSelectOnline[i].rectButtonEdit.Y, (int)(mSpriteLevelButtonTextfieldEdit.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
                        levelSelectOnline[i].rectTextfield = new Rectangle((int)(levelSelectOnline[i].rect.X + levelSelectOnline[i].rect.Width * 0.04f), levelSelectOnline[i].rectButtonEdit.Y, (int)(mSpriteLevelTextbox.Width * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));
                        // The copy button and the id field sit near the bottom of the row at 93%
                        // of its height, aligned under the text edit button and the text field;
                        // the copy button's height comes from the edit sprite.
                        levelSelectOnline[i].rectButtonCopy = new Rectangle(levelSelectOnline[i].rectButtonTextEdit.X, (int)(levelSelectOnline[i].rect.Y + levelSelectOnline[i].rect.Height * 0.93f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelButtonTextfieldCopy.Width * scaleFactor), (int)(mSpriteLevelButtonTextfieldEdit.Height * scaleFactor));
                        levelSelectOnline[i].rectIDField = new Rectangle(levelSelectOnline[i].rectTextfield.X, (int)(levelSelectOnline[i].rect.Y + levelSelectOnline[i].rect.Height * 0.93f - mSpriteLevelSelectButton.Height * scaleFactor * 0.5f), (int)(mSpriteLevelTextbox.Width * scaleFactor), (int)(mSpriteLevelTextbox.Height * scaleFactor));

                    }
                    // again the last box for page back
                    levelSelectOnline[levelSelectOnline.Length - 1].rect = new Rectangle((int)(((float)mCanvasWidth * 0.5f) - (mSpriteLevelSelectButtonBig.Width * scaleFactor * 0.5f)), (int)((levelSelectOnline.Length - 1) * mSpriteLevelSelectBackground.Height * scaleFactor * 1.3f), (int)(mSpriteLevelSelectButtonBig.Width * scaleFactor), (int)(mSpriteLevelSelectButtonBig.Height * scaleFactor));

                    // The last slot's rect was just replaced by a centered box the size of the big
                    // button at the same row position. The list becomes visible here, before any
                    // preview has loaded.
                    menustate = 6;
                    showLoadingScreen = false;

                    // Previews are started for every level slot but not the page-back slot; each
                    // call runs on its own without blocking, so textures appear as downloads
                    // finish.
                    for (int i = 0; i < levelSelectOnline.Length - 1; i++)
                    {
                        loadMapTextureFromAWS(i);
                    }
                }
                catch (Exception e)
                {
                    menustate = 0;
                }
            }
        }
        #endregion

        #region HelperFunctions
        /// <summary>
        /// Draws a line by stretching the texture pixel over a rectangle as long as the line and
        /// width pixels thick, rotated around the start point by the line's angle. For example,
        /// start (0,0) and end (3,4) give a 5-pixel-long rectangle turned by atan2(4,3), about 0.93
        /// radians.
        /// </summary>
        private void DrawLine(SpriteBatch sb, Vector2 start, Vector2 end, int width, Color col)
        {
            Vector2 direction = end - start;
            float angle = (float)Math.Atan2(direction.Y, direction.X);
            sb.Draw(pixel, new Rectangle((int)start.X, (int)start.Y, (int)direction.Length(), width), null, col, angle, new Vector2(0, 0), SpriteEffects.None, 0F);
        }
        /// <summary>
        /// Changes the map height by moving the tile layers of gameField and editorGameField, and
        /// the object grid layerObjectData, one row up or down. It works from copies taken first,
        /// so each move reads old values. Columns are processed across the full MAXWIDTH. Rows are
        /// copied from 0 to the old mapHeight and rewritten from 0 to newHeight, and the new sizes
        /// are stored last.
        /// </summary>
        private void resizeMap(int newWidth, int newHeight)
        {
            int[,,] tempGameField = new int[251, 251, numberLayers];
            int[,,] tempEditorField = new int[251, 251, numberLayers];
            ObjectData[,] tempLayerObjectData = new ObjectData[MAXWIDTH, MAXHEIGHT];
            for (int i = 0; i < MAXWIDTH; i++)
            {
                for (int j = 0; j < mapHeight; j++)
                    tempLayerObjectData[i, j] = new ObjectData();
            }
            for (int k = 0; k < numberLayers; k++)
            {
                for (int i = 0; i < MAXWIDTH; i++)
                {
                    for (int j = 0; j < mapHeight; j++)
                    {
                        tempGameField[i, j, k] = gameField[i, j, k];
                        tempEditorField[i, j, k] = editorGameField[i, j, k];
                        tempLayerObjectData[i, j] = layerObjectData[i, j];
                    }
                }
            }
            for (int k = 0; k < numberLayers; k++)
            {
                for (int i = 0; i < MAXWIDTH; i++)
                {
                    for (int j = 0; j < newHeight; j++)
                    {
                        // Growing the height shifts every row down by one and leaves row 0 with
                        // its old contents; shrinking shifts every row up by one, dropping the old
                        // row 0. The shift is one row whatever the difference, so going from 20 to
                        // 22 still moves content by a single row.
                        if (newHeight > mapHeight)
                        {
                            if (j != 0)
                            {
                                gameField[i, j, k] = tempGameField[i, j - 1, k];
                                editorGameField[i, j, k] = tempEditorField[i, j - 1, k];
                                layerObjectData[i, j] = tempLayerObjectData[i, j - 1];
                            }
                        }
                        else if (newHeight < mapHeight)
                        {
                            gameField[i, j, k] = tempGameField[i, j + 1, k];
                            editorGameField[i, j, k] = tempEditorField[i, j + 1, k];
                            layerObjectData[i, j] = tempLayerObjectData[i, j + 1];
                        }
                        else
                        {
                            gameField[i, j, k] = tempGameField[i, j, k];
                            editorGameField[i, j, k] = tempEditorField[i, j, k];
                            layerObjectData[i, j] = tempLayerObjectData[i, j];
                        }
                    }
                }
            }
            // mapWidth is only recorded; no cell is moved horizontally.
            mapWidth = newWidth;
            mapHeight = newHeight;
        }
        #endregion

        #region DownloadingStuff

        /// <summary>
        /// Downloads one preview image for levelSelectOnline[i] and turns it into a texture. The
        /// short delay makes the method yield at once, so the caller's loop that starts all
        /// previews continues before any download work. The local and remote file names are the
        /// same, built from guid plus version; guid abc with version 3 gives mapabc3.png. Any
        /// failure falls back to the mapempty content texture, and an error in that fallback is
        /// ignored.
        /// </summary>
        private async void loadMapTextureFromAWS(int i)
        {
            await System.Threading.Tasks.Task.Delay(1);
            string objID = levelSelectOnline[i].guid;
            string fileToBackup = "map" + objID + levelSelectOnline[i].version + ".png";
            string myBucketName = "cwbtestbucketprod";          //your s3 bucket name  
            string s3DirectoryName = "";
            string s3FileName = "map" + objID + levelSelectOnline[i].version + ".png";
            try
            {
                AmazonDownloader fileTransferUtility = new AmazonDownloader();
                // The downloader writes the file into local storage under fileToBackup, which is
                // then opened from there and decoded on the graphics device.
                await fileTransferUtility.getMyFileFromS3(fileToBackup, myBucketName, s3DirectoryName, s3FileName);

                PCLStorage.IFile file = await PCLStorage.FileSystem.Current.LocalStorage.GetFileAsync(fileToBackup);
                using (Stream fileStream = await file.OpenAsync(PCLStorage.FileAccess.Read))
                    this.levelSelectOnline[i].mapTexture = Texture2D.FromStream(this.GraphicsDevice, fileStream);
            }
            catch (Exception e)
            {
                try
                {
                    // Checks that the slot still holds an entry before assigning the fallback
                    // texture.
                    if (this.levelSelectOnline[i] != null)
                        this.levelSelectOnline[i].mapTexture = Content.Load<Texture2D>("mapempty");
                }
                catch (Exception e2)
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Downloads a level file keyed by guid plus version, the same name publishLevel uploads
        /// under, then loads it and starts play. Returns false without changing game state when the
        /// downloader reports failure; exceptions from the download are not caught here and reach
        /// the awaiting caller.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> getLevelFromS3(string objID, int version)
        {
            string fileToBackup = "level" + objID + version + ".map";
            string myBucketName = "cwbtestbucketprod";          //your s3 bucket name  
            string s3DirectoryName = "";
            string s3FileName = "level" + objID + version + ".map";
            AmazonDownloader fileTransferUtility = new AmazonDownloader();
            bool success = await fileTransferUtility.getMyFileFromS3(fileToBackup, myBucketName, s3DirectoryName, s3FileName);
            if (success)
            {
                await System.Threading.Tasks.Task.Delay(1000);

                // The level is loaded with index -1 and guid plus version as its name, matching
                // the downloaded file level{guid}{version}.map.
                this.loadLevel(-1, "" + objID + version);
                this.loadPlayerSprite(1);
                // Resets the player's power-ups and facing, then the run counters, so a downloaded
                // level starts fresh with 2 lives; gamestate 1 then switches into play.
                this.imagePlayer.hasHelmet = false;
                this.imagePlayer.hasSpecialShot = false;
                this.imagePlayer.hasFireHelmet = false;
                this.imagePlayer.flipX = false;

                numberStones = 0;
                bonus = 0;
                lives = 2;

                unlockLevel = false;
                gamestate = 1;

                this.showLoadingScreen = false;
                this.hideAds();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves sound settings, the local level list, the ratings and the user id to settings.xml
        /// in local storage when content is unloaded. The file is overwritten each time through
        /// FileMode.Create, and any error, whether in building the data or in writing, is
        /// swallowed, so a failed save leaves no trace.
        /// </summary>
        protected async override void UnloadContent()
        {
            try
            {
                settingsData data = new settingsData();
                data.mMusic = this.mMusic;
                data.mSound = this.mSound;
                data.levelName = new string[levelSelect.Length];
                data.levelGUID = new string[levelSelect.Length];
                data.levelUnlockedString = new string[levelSelect.Length];
                data.numberLevels = numberLevels;
                // ratingsTupel and version are sized to 1000 slots regardless of how many levels
                // or ratings exist; only the first levelSelect.Length version entries are filled.
                data.ratingsTupel = new datatupel[1000];
                data.version = new int[1000];
                for (int i = 0; i < levelSelect.Length; i++)
                {
                    data.levelName[i] = levelSelect[i].name;
                    data.levelGUID[i] = levelSelect[i].guid;
                    data.version[i] = levelSelect[i].version;
                    data.levelUnlockedString[i] = levelSelect[i].levelUnlockedString;
                }
                for (int i = 0; i < ratingsTupel.Length; i++)
                {
                    data.ratingsTupel[i] = new datatupel();
                    data.ratingsTupel[i].dataString = ratingsTupel[i].dataString;
                    // This chained assignment also zeroes valueFloat on the live ratingsTupel
                    // entry, not only on the saved copy.
                    data.ratingsTupel[i].valueFloat = ratingsTupel[i].valueFloat = 0;
                    data.ratingsTupel[i].valueInt = ratingsTupel[i].valueInt;
                }
                data.userID = userID;

                try
                {
                        using (FileStream file_stream = new FileStream(PCLStorage.FileSystem.Current.LocalStorage.Path + "/" + "settings.xml", FileMode.Create))
                        {
                            XmlSerializer writer = new XmlSerializer(typeof(settingsData));
                            writer.Serialize(file_stream, data);
                        }
                }
                catch (Exception) {}
            }
            catch (Exception) {}
        }

        #region Server communication
        /// <summary>
        /// Returns a fresh random GUID string; the one-millisecond delay makes the method yield
        /// before returning.
        /// </summary>
        private async System.Threading.Tasks.Task<string> getPublishID()
        {
            await System.Threading.Tasks.Task.Delay(1);
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Publishes local level number level, which is 1-based and stored at levelSelect[level -
        /// 1]. It uploads the preview image and the map file, then registers the new version with
        /// the server. publishPercentage reports progress: 25, 60 and 80 during the steps, then 100
        /// for an OK reply with an empty body, 109 for an OK reply with text, and 110 for any other
        /// status. The method returns true on every path that does not throw, including when
        /// offline.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> publishLevel(int level)
        {
            await System.Threading.Tasks.Task.Delay(1);
            if (IsConnectedToInternet())
            {
                // A level gets its guid on first publish and keeps it, so later publishes reuse
                // the same key with a higher version.
                if (this.levelSelect[level - 1].guid == null)
                {
                    this.levelSelect[level - 1].guid = Guid.NewGuid().ToString();
                    this.saveData();
                }
                publishPercentage = 25;
                // The version is raised before any upload, so both file names and the server call
                // use the new number; version 2 becomes 3 and the map goes up as map{guid}3.png.
                // The saveData at the end stores the raised version whatever the server replied.
                this.levelSelect[level - 1].version++;
                // Local files are named by level number, remote files by guid plus version.
                string fileToBackup = "map" + level + ".png";

                string myBucketName = "cwbtestbucketprod";
                string s3DirectoryName = "";
                string s3FileName = "map" + this.levelSelect[level - 1].guid + this.levelSelect[level - 1].version + ".png";

                AmazonUploader myUploader = new AmazonUploader();
                await myUploader.sendMyFileToS3(fileToBackup, myBucketName, s3DirectoryName, s3FileName);

                publishPercentage = 60;
                fileToBackup = "level" + level + ".map";
                s3FileName = "level" + this.levelSelect[level - 1].guid + this.levelSelect[level - 1].version + ".map";
                await myUploader.sendMyFileToS3(fileToBackup, myBucketName, s3DirectoryName, s3FileName);

                publishPercentage = 80;
                // Only the level name is escaped; guid, version and userID go into the query as
                // they are.
                string url2 = urlAWS + "/newlevel.php?mapid=" + this.levelSelect[level - 1].guid + "&version=" + this.levelSelect[level - 1].version + "&userid=" + userID + "&name=" + Uri.EscapeDataString(this.levelSelect[level - 1].name ?? "") + "&sys=2&fv=4";

                System.Net.Http.HttpRequestMessage message2 = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url2);

                message2.Headers.Add("UserAgent", "Crocs World app client");
                System.Net.Http.HttpResponseMessage response2 = await new System.Net.Http.HttpClient().SendAsync(message2, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);

                string s2 = await response2.Content.ReadAsStringAsync();
                if (response2.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    s2 = s2.Trim();
                    if (s2 == "")
                    {
                        publishPercentage = 100;
                    }
                    else
                    {
                        publishPercentage = 109;
                    }
                }
                else
                {
                    publishPercentage = 110;
                }

                this.saveData();
            }
            else
            {
                // When offline nothing is changed or uploaded; only the notice is shown.
                this.showNoInternetBox();
            }
            return true;

        }

        /// <summary>
        /// Reports value for the current level guid and user to the analytics script and returns
        /// true only for an OK status. Network errors are not caught here and surface to the
        /// caller.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> setAnalytics(int value)
        {
            string url = "" + urlAWS + "/analytics.php?id=" + this.currentGUID + "&value=" + value + "&user=" + this.userID + "&sys=2";

            System.Net.Http.HttpRequestMessage message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);

            message.Headers.Add("UserAgent", "Crocs World app client");

            // read response
            System.Net.Http.HttpResponseMessage response = await new System.Net.Http.HttpClient().SendAsync(message, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends at most one pending rating per call: it finds the first entry flagged
        /// sendToServer, clears the flag, sends it and returns whether the status was OK. With no
        /// flagged entry it returns false, the same as a failed send. The flag is cleared before
        /// the request, so that entry is not picked up again by a later call even if this request
        /// fails.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> saveRatingToServer()
        {

            for (int i = 0; i < ratingsTupel.Length; i++)
            {
                if (ratingsTupel[i].sendToServer == true)
                {
                    ratingsTupel[i].sendToServer = false;

                    string url = urlAWS + "/ratelevel.php?id=" + ratingsTupel[i].dataString + "&value=" + ratingsTupel[i].valueInt + "&user=" + this.userID;
                    System.Net.Http.HttpRequestMessage message = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, url);

                    message.Headers.Add("UserAgent", "Crocs World app client");


                    System.Net.Http.HttpResponseMessage response = await new System.Net.Http.HttpClient().SendAsync(message, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);

                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        return true;
                    }
                    else
                    {
                        return false;

                    }

                }

            }
            return false;

        }



        /// <summary>
        /// Looks up the stored rating for a level key by linear search; an unknown key and a stored
        /// rating of 0 both give 0.
        /// </summary>
        private int getRating(string str)
        {
            for (int i = 0; i < ratingsTupel.Length; i++)
            {
                if (ratingsTupel[i].dataString == str)
                {
                    return ratingsTupel[i].valueInt;
                }
            }
            return 0;
        }

        /// <summary>
        /// Records a rating for key str and flags it for sending. An entry with the same key is
        /// updated in place. Otherwise the first slot whose dataString is exactly empty is taken; a
        /// null dataString does not count as empty. When no slot is free, a random slot chosen by
        /// generator is overwritten, dropping whatever rating it held.
        /// </summary>
        private void newRating(string str, int value)
        {
            for (int i = 0; i < ratingsTupel.Length; i++)
            {
                if (ratingsTupel[i].dataString == str)
                {
                    ratingsTupel[i].valueInt = value;
                    ratingsTupel[i].sendToServer = true;
                    return;
                }
            }
            // look for a empty spot
            for (int i = 0; i < ratingsTupel.Length; i++)
            {
                if (ratingsTupel[i].dataString == "")
                {
                    ratingsTupel[i].dataString = str;
                    ratingsTupel[i].valueInt = value;
                    ratingsTupel[i].sendToServer = true;
                    return;
                }
            }
            // no empty spot -> random
            int rand = generator.Next(ratingsTupel.Length);
            ratingsTupel[rand].dataString = str;
            ratingsTupel[rand].valueInt = value;
            ratingsTupel[rand].sendToServer = true;
            return;

        }
        #endregion


        #region compatibility stuff

        /// <summary>
        /// Delegates to the Android activity; if mainActivity is not an Activity1 the as cast
        /// yields null and the call throws a NullReferenceException.
        /// </summary>
        public bool IsConnectedToInternet()
        {
            return (mainActivity as Activity1).IsConnectedToInternet();
        }

        #endregion
		#region BoilerPlateCode
        private class BannerAd
        {
            public BannerAd()
            {
            }
        }
		public void rateGame()
		{
        }
		#endregion
    }

    /// <summary>
    /// Holds a high-score table in parallel arrays that share one index. The constructor sizes them
    /// to ten entries and sets Count to 10. Only the first three names get defaults; the rest stay
    /// null with score and level 0.
    /// </summary>
    public class HighScoreData
    {
        public string[] PlayerName;
        public long[] Score;
        public int[] Level;
        public int Count;
         
    	public HighScoreData()
	    {
		    this.PlayerName = new string[10];
		    PlayerName[0] = "Croc";
		    PlayerName[1] = "Roodie";
		    PlayerName[2] = "World";
		    this.Score = new long[10];
		    this.Level = new int[10];
		    this.Count = 10;
	    }
    }

    /// <summary>
    /// Cycles through a fixed list of languages kept as parallel name and locale arrays, with slot
    /// 0 reserved for the device's own language. current indexes both arrays and, as the class is
    /// static, is shared by every caller.
    /// </summary>
    public static class LanguageList
    {
        private static string[] name = { "", "Chinese", "English", "French", "German", "Italian", "Japanese", "Portuguese", "Spanish" };
        private static string[] locale = { "", "zh-CN", "en", "fr", "de", "it", "ja", "pt", "es" };
        private static int current = 0;

        /// <summary>
        /// Fills slot 0 with the device culture's English name and two-letter language code; it has
        /// to run before slot 0 is shown or applied.
        /// </summary>
        public static void Init()
        {
            name[0] = System.Globalization.CultureInfo.CurrentCulture.EnglishName;
            locale[0] = System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
        }

        public static string getCurrentLanguage()
        {
            return name[current];
        }

        public static string getCurrentLocale()
        {
            return locale[current];
        }

        /// <summary>
        /// Advances to the next language, wrapping from the last slot (8) back to 0, then applies
        /// its locale as CurrentCulture. If the platform rejects a locale, the culture stays as it
        /// was while current still moves on.
        /// </summary>
        public static void setNextLanguage()
        {
            current++;
            if (current > name.Length - 1)
                current = 0;
            try
            {
                System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(locale[current]);
            }
            catch (Exception e) { }
        }

        public static int getCurrentIndex()
        {
            return current;
        }

        /// <summary>
        /// Steps from index - 1, so setNextLanguage both stores index and applies its culture; an
        /// index of 9 or more wraps to 0, e.g. 9 gives current 8, then 9, then 0.
        /// </summary>
        public static void setLanguageIndex(int index)
        {
            current = index - 1;
            setNextLanguage();
        }



    }

    /// <summary>
    /// Holds one entry of a level list: its name, guid, version, rating, unlock state, preview
    /// texture and the hit rectangles of its row and buttons. Rectangles are stored in unscrolled
    /// list coordinates. Each get method returns a copy moved up by the current scroll offset, so
    /// the layout is computed once and only the offset changes while dragging.
    /// </summary>
    class LevelSelectClass
    {
        public Rectangle rectButtonPlay;
        public Rectangle rectButtonEdit;
        public Rectangle rectButtonPublish;
        public Rectangle rectButtonTextEdit;
        public Rectangle rectButtonDelete;
        public Rectangle rectButtonCopy;
        public Rectangle rectTextfield;
        public Rectangle rectIDField;
        public Rectangle rectStarContainer;
        public Rectangle rect;
        public Texture2D mapTexture;
        public string name;
        public string guid;
        public int version;
        public int rating;
        public string levelUnlockedString;
        public bool levelUnlocked;
        public bool uninitialized;

        public LevelSelectClass() { }

        /// <summary>
        /// For example, a rect at Y 300 with offsetY 120.7 comes back at Y 179, since 179.3 is
        /// truncated by the int cast.
        /// </summary>
        public Rectangle getRect(float offsetY)
        {
            return new Rectangle(rect.X, (int)(rect.Y - offsetY), rect.Width, rect.Height);
        }

        public Rectangle getRectPlay(float offsetY)
        {
            return new Rectangle(rectButtonPlay.X, (int)(rectButtonPlay.Y - offsetY), rectButtonPlay.Width, rectButtonPlay.Height);
        }

        public Rectangle getRectEdit(float offsetY)
        {
            return new Rectangle(rectButtonEdit.X, (int)(rectButtonEdit.Y - offsetY), rectButtonEdit.Width, rectButtonEdit.Height);
        }

        public Rectangle getRectPublish(float offsetY)
        {
            return new Rectangle(rectButtonPublish.X, (int)(rectButtonPublish.Y - offsetY), rectButtonPublish.Width, rectButtonPublish.Height);
        }

        public Rectangle getRectTextEdit(float offsetY)
        {
            return new Rectangle(rectButtonTextEdit.X, (int)(rectButtonTextEdit.Y - offsetY), rectButtonTextEdit.Width, rectButtonTextEdit.Height);
        }

        public Rectangle getRectButtonCopy(float offsetY)
        {
            return new Rectangle(rectButtonCopy.X, (int)(rectButtonCopy.Y - offsetY), rectButtonCopy.Width, rectButtonCopy.Height);
        }

        public Rectangle getRectTextfield(float offsetY)
        {
            return new Rectangle(rectTextfield.X, (int)(rectTextfield.Y - offsetY), rectTextfield.Width, rectTextfield.Height);
        }

        public Rectangle getRectIDField(float offsetY)
        {
            return new Rectangle(rectIDField.X, (int)(rectIDField.Y - offsetY), rectIDField.Width, rectIDField.Height);
        }

        public Rectangle getRectDelete(float offsetY)
        {
            return new Rectangle(rectButtonDelete.X, (int)(rectButtonDelete.Y - offsetY), rectButtonDelete.Width, rectButtonDelete.Height);
        }

        public Rectangle getRectStarContainer(float offsetY)
        {
            return new Rectangle(rectStarContainer.X, (int)(rectStarContainer.Y - offsetY), rectStarContainer.Width, rectStarContainer.Height);
        }
    }

    /// <summary>
    /// Pairs a touch state with its touch id.
    /// </summary>
    class locationClass
    {
        public TouchLocationState2 State;
        public int Id;
    }

    public class MD5CryptoServiceProvider : MD5
    {
        public MD5CryptoServiceProvider()
        {
        }
    }
}
