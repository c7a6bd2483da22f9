/*
 * Holds saved settings as plain public fields with no logic of its own: audio toggles, a run
 * count, per-level arrays, rating records and a user ID.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using PCLStorage;

namespace Crocs_World_Construction_Kit
{
    public class settingsData
    {
        public bool mSound, alreadyRated, mMusic, onScreenButtons;
        public int timesRun;
        /// <summary>
        /// Until assigned, all arrays and userID are null, and nothing here ties their lengths to
        /// numberLevels.
        /// </summary>
        public string[] levelName, levelGUID, levelUnlockedString;
        public int[] version;
        public datatupel[] ratingsTupel;
        public string userID;
        public int numberLevels;
    }
}
