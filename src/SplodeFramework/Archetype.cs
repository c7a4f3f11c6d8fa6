/*
 * Loads one archetype: a text .arc file gives joint data for every frame of every animation, and
 * one large sprite sheet is cut into small per-joint textures. The constructor reads the .arc file
 * at once through LoadArchetype, which fills animationList. LoadTextures is a separate call. It
 * needs game.GraphicsDevice and game.Content ready, and it can be called again with another
 * art-set abbreviation to rebuild every package. For each joint folder and each of three variation
 * sets, a hard-coded table cuts rectangles from the sheet with FromTexture into textureDictionary.
 * A substring match on the abbreviation, with "gen" as the fallback, then picks which crops go
 * into that folder's JointSpritePackage slot.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using System.IO;
using System.Linq;
using System.Globalization;

namespace SplodeFramework
{
    /// <summary>
    /// Holds one archetype's animations and its joint sprite packages. The name field serves three
    /// roles: it names the .arc file, it names the content folder, and it is the key that picks a
    /// crop table in LoadTextures.
    /// </summary>
    public class Archetype
    {
        /// <summary>
        /// Supplies GraphicsDevice for every cropped texture and for the placeholder sheet, and
        /// Content for loading the real sheet.
        /// </summary>
        public DinoSplode game;
        /// <summary>
        /// LoadArchetype builds the .arc path from this value, and both switches in LoadTextures
        /// compare it to eleven exact, case-sensitive names. A name outside that set still loads
        /// animations but ends with no sprites in any package.
        /// </summary>
        public string name;
        public List<string> spriteFilenameList = new List<string>();
        public System.Random random;
        /// <summary>
        /// Entry n must be the nth animation in the .arc file, because LoadArchetype fills names
        /// and joint values by position rather than by looking animations up.
        /// </summary>
        public List<Anima> animationList;
        /// <summary>
        /// Index i holds the package for listOfJointSpriteFolders[i]. LoadTextures clears and
        /// rebuilds the list, so the two lists keep the same length and order after each call.
        /// </summary>
        public List<JointSpritePackage> listOfJointSpritePackages;
        /// <summary>
        /// Folder codes that LoadTextures compares with its case labels for the current archetype.
        /// A code with no case still gets a package, but nothing is ever added to its slots.
        /// </summary>
        public List<string> listOfJointSpriteFolders;
        /// <summary>
        /// Scratch state for FromTexture, replaced on every call. After a call it holds the last
        /// copied pixel buffer, and derived holds the last texture returned.
        /// </summary>
        private Color[] colorData;
        private Texture2D derived;
        /// <summary>
        /// Maps crop key to texture for only the folder and variation currently being processed. It
        /// is cleared at the start of each pass, and after LoadTextures finishes it still holds
        /// whatever the final pass added.
        /// </summary>
        public Dictionary<string, Texture2D> textureDictionary = new Dictionary<string, Texture2D>();
        /// <summary>
        /// Reads the whole .arc file before returning, so a missing file or an unparsable count
        /// makes the constructor itself throw.
        /// </summary>
        public Archetype(DinoSplode game, string name, List<string> listOfJointSpriteFolders)
        {
            this.game = game;
            this.name = name;
            this.listOfJointSpriteFolders = listOfJointSpriteFolders;

            this.random = new System.Random();
            this.animationList = new List<Anima>();
            this.listOfJointSpritePackages = new List<JointSpritePackage>();

            // Must run after animationList exists, because every animation and frame read from the
            // file is reached through that list.
            LoadArchetype(name);
        }
        /// <summary>
        /// Runs when the garbage collector finalizes the object, not at a fixed point. Clearing
        /// only empties this list; any Anima still referenced elsewhere keeps its data.
        /// </summary>
        ~Archetype()
        {
            animationList.Clear();
        }
        /// <summary>
        /// Walks every animation instead of stopping at the first hit, so all animations that share
        /// a name get the same settings. It returns true if at least one name matched. Example: if
        /// two animations are both named "walk", calling ("walk", true, 12) makes both loop at 12
        /// and returns true. A name absent from the .arc file changes nothing and returns false.
        /// </summary>
        public bool SetAnimationAttributes(string name, bool isLooping, int frameRate)
        {
            bool coresAttrFound = false;
            foreach (Anima anima in animationList)
            {
                // Plain string equality is ordinal and case-sensitive, so "Walk" does not match an
                // animation named "walk".
                if (anima.name == name)
                {
                    anima.isLooping = isLooping;
                    anima.frameRate = frameRate;
                    coresAttrFound = true;
                }
            }
            return coresAttrFound;
        }
        /// <summary>
        /// Reads the .arc text file one value per line. The header is a skipped line, the joint
        /// count, the animation count, and then one frame count per animation. After that, each
        /// animation gives its name, and each of its frames gives two skipped lines followed by
        /// seven lines per joint: skipped, id, X, Y, rotation, scale, skipped. Every animation must
        /// use the same joint count.
        /// </summary>
        private void LoadArchetype(string filename)
        {
            // StorageContainer.TitleLocation is the title's install folder. For name "YE" the path
            // ends in Content/Arch/YE/YE.arc, so the folder and file must both use the archetype's
            // exact name.
            string path = Path.Combine(StorageContainer.TitleLocation, "Content/Arch/" + filename + "/" + filename + ".arc");
            
            using FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            using StreamReader fjoints = new StreamReader(fs);

            // The first line is read and discarded; nothing in it is checked.
            fjoints.ReadLine();
            // uint.Parse throws FormatException for text that is not an unsigned number, and
            // ArgumentNullException when ReadLine returns null at end of file. A truncated or
            // reordered header therefore aborts the constructor.
            uint jointCount = uint.Parse(fjoints.ReadLine());
            uint animationCount = uint.Parse(fjoints.ReadLine());
            // All frame counts come before any frame data, so every animation and frame object is
            // built first and filled in a second pass.
            List<uint> frameCounts = new List<uint>();
            for (int a_i = 0; a_i < animationCount; a_i++)
            {
                uint currentFrameCount = uint.Parse(fjoints.ReadLine());
                frameCounts.Add(currentFrameCount);
            }
            // The new objects are not stored here. The fill loop reaches them only through
            // animationList[n].frameList[f].jointInfoList[c]. It therefore depends on Anima(this)
            // and Frame(anima, jointCount) each registering with their owner in creation order,
            // and on each frame holding jointCount joint entries.
            for (uint z = 0; z < animationCount; z++)
            {
                Anima anima = new Anima(this);

                for (int j = 0; j < frameCounts[(int)z]; j++)
                {
                    // jointCount is passed to every frame because the fill loop writes
                    // jointInfoList[0] through jointInfoList[jointCount - 1] of each one, whatever
                    // the animation.
                    new Frame(anima, jointCount);

                }
            }
            // The counts are no longer needed, because the fill loop takes each animation's frame
            // total from frameList.Count.
            frameCounts.Clear();
            // Example: 5 joints and 2 animations of 3 and 4 frames. The header takes 3 + 2 = 5
            // lines. Each frame takes 2 + 5 × 7 = 37 lines. Animation 1 takes 1 + 3 × 37 = 112
            // lines, animation 2 takes 1 + 4 × 37 = 149, so a complete file has 266 lines.
            for (int n = 0; n < animationCount; n++)
            {
                // SetAnimationAttributes later matches against this name line.
                animationList[n].name = fjoints.ReadLine();
                for (int f = 0; f < animationList[n].frameList.Count; f++)
                {
                    // Two lines open each frame; they are read only to keep the line position
                    // aligned and their values are not used.
                    fjoints.ReadLine();
                    fjoints.ReadLine();
                    for (int c = 0; c < jointCount; c++)
                    {
                        // Each joint record is framed by a discarded line before the id and
                        // another after the scale. Dropping either read shifts every later value
                        // by one line.
                        fjoints.ReadLine();
                        animationList[n].frameList[f].jointInfoList[c].id = uint.Parse(fjoints.ReadLine());
                        // InvariantCulture fixes '.' as the decimal separator, so a value like
                        // 12.5 parses the same on machines whose culture writes a decimal comma.
                        // The integer id above is parsed with the current culture.
                        animationList[n].frameList[f].jointInfoList[c].position.X = float.Parse(fjoints.ReadLine(), CultureInfo.InvariantCulture);
                        animationList[n].frameList[f].jointInfoList[c].position.Y = float.Parse(fjoints.ReadLine(), CultureInfo.InvariantCulture);
                        animationList[n].frameList[f].jointInfoList[c].rotation = float.Parse(fjoints.ReadLine(), CultureInfo.InvariantCulture);
                        animationList[n].frameList[f].jointInfoList[c].scale = float.Parse(fjoints.ReadLine(), CultureInfo.InvariantCulture);
                        fjoints.ReadLine();
                    }
                }
            }
            
            // These calls release the file before the method returns. The using declarations still
            // dispose both objects afterwards, which does nothing further on a closed stream.
            fjoints.Close();
            fs.Close();
        }
        /// <summary>
        /// The object parameter lets this method be passed where a delegate taking a single object
        /// is expected. The cast throws InvalidCastException for any non-string argument. Because
        /// aset is typed string, the call below binds to the string overload instead of calling
        /// this method again.
        /// </summary>
        public void LoadTextures(object artSetAbbreviation)
        {
            string aset = (string)artSetAbbreviation;
            LoadTextures(aset);
        }
        // Create a new texture from an existing texture, but which starts at different x and y coordinates
        public Texture2D FromTexture(int x, int y, int width, int height, ref Texture2D texture)
        {
            // A new Color buffer and a new Texture2D are made on every call, so each returned
            // texture is its own graphics resource. Nothing is shared with earlier crops; the
            // fields are simply overwritten. Example: (428, 678, 28, 60) copies 28 × 60 = 1680
            // pixels covering x 428–455 and y 678–737. The source is taken by ref but only read.
            this.colorData = new Color[width * height];
            this.derived = new Texture2D(game.GraphicsDevice, width, height);
            
            // Reads mip level 0 only. The element count equals the rectangle area, so the buffer
            // is filled exactly. Any exception from GetData or SetData propagates to LoadTextures,
            // whose catch drops that whole variation.
            texture.GetData(0, new Rectangle(x, y, width, height), this.colorData, 0, width * height);
            this.derived.SetData(this.colorData);

            return this.derived;
        }
        /// <summary>
        /// Float overload used by the Vector2-based offsets in LoadTextures. Each coordinate is
        /// cast to int, which truncates toward zero, so 400.9 becomes 400. The offsets used there
        /// are whole numbers, so the cast does not change them. Apart from that cast it copies
        /// pixels the same way as the int overload.
        /// </summary>
        public Texture2D FromTexture(float x, float y, int width, int height, ref Texture2D texture)
        {
            this.colorData = new Color[width * height];
            this.derived = new Texture2D(game.GraphicsDevice, width, height);
            
            texture.GetData(0, new Rectangle((int)x, (int)y, width, height), this.colorData, 0, width * height);
            this.derived.SetData(this.colorData);

            return this.derived;
        }
        // Load the joint sprites of every folder from the archetype's sprite sheet
        public void LoadTextures(string artSetAbbreviation)
        {
            // Clearing first keeps listOfJointSpritePackages[folderIndex] pointing at the package
            // built in this call. Without it, a second call would append after the old packages,
            // and the indexed adds below would fill the old ones instead.
            listOfJointSpritePackages.Clear();
            // A 1 × 1 placeholder stays as the sheet when the name matches no case below. The crop
            // switch further down has the same eleven names, so such an archetype ends with no
            // crops and empty slots instead of throwing.
            Texture2D sheet = new Texture2D(game.GraphicsDevice, 1, 1);
            // Each sheet comes from Arch/<name>/<name>_FULLSHEET. ContentManager caches what it
            // loads, so calling LoadTextures again for the same archetype reuses the loaded sheet
            // instead of reading it again.
            switch (name)
            {
                case ("CM"):
                    sheet = game.Content.Load<Texture2D>("Arch/CM/CM_FULLSHEET");
                    break;
                case ("bo-LE"):
                    sheet = game.Content.Load<Texture2D>("Arch/bo-LE/bo-LE_FULLSHEET");
                    break;
                case ("bo-SR"):
                    sheet = game.Content.Load<Texture2D>("Arch/bo-SR/bo-SR_FULLSHEET");
                    break;
                case ("bo-BG"):
                    sheet = game.Content.Load<Texture2D>("Arch/bo-BG/bo-BG_FULLSHEET");
                    break;
                case ("bo-PB"):
                    sheet = game.Content.Load<Texture2D>("Arch/bo-PB/bo-PB_FULLSHEET");
                    break;
                case ("bo-PA"):
                    sheet = game.Content.Load<Texture2D>("Arch/bo-PA/bo-PA_FULLSHEET");
                    break;
                case ("bo-SC"):
                    sheet = game.Content.Load<Texture2D>("Arch/bo-SC/bo-SC_FULLSHEET");
                    break;
                case ("YE"):
                    sheet = game.Content.Load<Texture2D>("Arch/YE/YE_FULLSHEET");
                    break;
                case ("MU"):
                    sheet = game.Content.Load<Texture2D>("Arch/MU/MU_FULLSHEET");
                    break;
                case ("ST"):
                    sheet = game.Content.Load<Texture2D>("Arch/ST/ST_FULLSHEET");
                    break;
                case ("SW"):
                    sheet = game.Content.Load<Texture2D>("Arch/SW/SW_FULLSHEET");
                    break;
            }

            // Each folder gets one package with three slots, one per variation set from 0 to 2.
            // Each slot's crops are chosen and filtered separately.
            for (int folderIndex = 0; folderIndex < listOfJointSpriteFolders.Count; folderIndex++)
            {
                string currentFolderName = listOfJointSpriteFolders[folderIndex];
                // The 3 must cover the variationSet range, because listOfTextureLists is indexed
                // with 0, 1 and 2 below.
                JointSpritePackage jointSpritePackage = new JointSpritePackage(3);
                listOfJointSpritePackages.Add(jointSpritePackage);

                // This sentinel text means no match, and it is compared by value below. It is
                // reset before every selection, so only the current variation's keys decide it.
                string ext = "No appropriate assets found.";
                for (int variationSet = 0; variationSet < 3; variationSet++)
                {
                    // Emptying the dictionary keeps crops from other folders or slots out of the
                    // matching below. The textures it held are released here only if nothing else
                    // refers to them.
                    textureDictionary.Clear();
                    // Any exception while cropping skips straight to the next variation, so that
                    // slot gets nothing, not even crops made before the failure. Causes include a
                    // duplicate key passed to Dictionary.Add and a failing GetData or SetData.
                    try
                    {
                        // Each archetype has its own table of sheet rectangles, chosen by
                        // archetype, then folder code, then variationSet. A combination with no
                        // case adds nothing, leaving the dictionary empty so the selection below
                        // skips the slot.
                        switch (name)
                        {
                            // In CM, Bo and He fill all three variations, while the other folders
                            // fill one or two. A folder missing from this list gets an empty
                            // package.
                            case ("CM"):
                                switch (currentFolderName)
                                {
                                    case ("BL"):
                                        if (variationSet == 2)
                                        {
                                            // The three crops sit side by side from the block
                                            // origin. At 28 px wide, desarclab1 starts at x 400,
                                            // junlab1 at 428 and moulab1 at 456, all at y 678 and
                                            // 60 px high. With abbreviation "lab", all three go to
                                            // slot 2.
                                            Vector2 start = new Vector2(400, 678);
                                            textureDictionary.Add("desarclab1", FromTexture(0 + start.X, 0 + start.Y, 28, 60, ref sheet));
                                            textureDictionary.Add("junlab1", FromTexture(28 + start.X, 0 + start.Y, 28, 60, ref sheet));
                                            textureDictionary.Add("moulab1", FromTexture(56 + start.X, 0 + start.Y, 28, 60, ref sheet));
                                        }
                                        break;
                                    case ("FL"):
                                        if (variationSet == 2)
                                        {
                                            Vector2 start = new Vector2(300, 826);
                                            textureDictionary.Add("desarclab1", FromTexture(0 + start.X, 0 + start.Y, 22, 58, ref sheet));
                                            textureDictionary.Add("junlab1", FromTexture(22 + start.X, 0 + start.Y, 22, 58, ref sheet));
                                            textureDictionary.Add("moulab1", FromTexture(44 + start.X, 0 + start.Y, 22, 58, ref sheet));
                                        }
                                        break;
                                    case ("WFA"):
                                        if (variationSet == 2)
                                        {
                                            Vector2 start = new Vector2(138, 958);
                                            textureDictionary.Add("desarclab1", FromTexture(0 + start.X, 0 + start.Y, 24, 62, ref sheet));
                                            textureDictionary.Add("junlab1", FromTexture(24 + start.X, 0 + start.Y, 24, 62, ref sheet));
                                            textureDictionary.Add("moulab1", FromTexture(48 + start.X, 0 + start.Y, 24, 62, ref sheet));
                                        }
                                        break;
                                    case ("BF"):
                                        if (variationSet == 0)
                                        {
                                            // Absolute sheet coordinates, using the int overload.
                                            // gen1 is the only key here, so an abbreviation it
                                            // does not contain, such as "mou", reaches it through
                                            // the "gen" fallback.
                                            textureDictionary.Add("gen1", FromTexture(434, 738, 32, 40, ref sheet));
                                        }
                                        break;
                                    case ("FF"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("gen1", FromTexture(288, 888, 22, 40, ref sheet));
                                        }
                                        break;
                                    case ("Bo"):
                                        if (variationSet == 0)
                                        {
                                            // Row origin (0, 678). desjunBelt4 is the exception:
                                            // it sits below the row at (0, 104 + 678) = (0, 782)
                                            // and is only 2 × 2 pixels.
                                            Vector2 start = new Vector2(0, 678);
                                            textureDictionary.Add("desjunBelt1", FromTexture(160 + start.X, 0 + start.Y, 62, 88, ref sheet));
                                            textureDictionary.Add("desjunBelt2", FromTexture(222 + start.X, 0 + start.Y, 62, 88, ref sheet));
                                            textureDictionary.Add("desjunBelt3", FromTexture(284 + start.X, 0 + start.Y, 62, 88, ref sheet));
                                            textureDictionary.Add("desjunBelt4", FromTexture(0 + start.X, 104 + start.Y, 2, 2, ref sheet));
                                            textureDictionary.Add("mouFur1", FromTexture(0 + start.X, 0 + start.Y, 80, 104, ref sheet));
                                            textureDictionary.Add("mouFur2", FromTexture(80 + start.X, 0 + start.Y, 80, 104, ref sheet));
                                            textureDictionary.Add("mouFur3", FromTexture(346 + start.X, 0 + start.Y, 54, 106, ref sheet));
                                        }
                                        else if (variationSet == 1)
                                        {
                                            // Variation 1 offsets X by fixed amounts from the
                                            // start origin. With "mou" this slot gets five crops:
                                            // desmoujun1, desmoujun2 and moujunCoat1–3. With "lab"
                                            // it gets only lab1, and arc1–3 are taken only with
                                            // "arc".
                                            Vector2 start = new Vector2(0, 574);
                                            textureDictionary.Add("arc1", FromTexture(70f + start.X, 0 + start.Y, 64, 104, ref sheet));
                                            textureDictionary.Add("arc2", FromTexture(134f + start.X, 0 + start.Y, 64, 104, ref sheet));
                                            textureDictionary.Add("arc3", FromTexture(198f + start.X, 0 + start.Y, 64, 104, ref sheet));
                                            textureDictionary.Add("desCoat1", FromTexture(322f + start.X, 0 + start.Y, 60, 88, ref sheet));
                                            textureDictionary.Add("desCoat2", FromTexture(262f + start.X, 0 + start.Y, 60, 90, ref sheet));
                                            textureDictionary.Add("desmoujun1", FromTexture(382f + start.X, 0 + start.Y, 56, 88, ref sheet));
                                            textureDictionary.Add("desmoujun2", FromTexture(438f + start.X, 0 + start.Y, 56, 88, ref sheet));
                                            textureDictionary.Add("lab1", FromTexture(0f + start.X, 0 + start.Y, 70, 104, ref sheet));
                                            textureDictionary.Add("moujunCoat1", FromTexture(602f + start.X, 0 + start.Y, 54, 88, ref sheet));
                                            textureDictionary.Add("moujunCoat2", FromTexture(494f + start.X, 0 + start.Y, 54, 90, ref sheet));
                                            textureDictionary.Add("moujunCoat3", FromTexture(548f + start.X, 0 + start.Y, 54, 90, ref sheet));
                                        }
                                        else
                                        {
                                            // The else branch covers variationSet 2, the only
                                            // value left in the 0–2 loop. Its three 60 × 88 crops
                                            // step 60 px along the row at y 842.
                                            Vector2 start = new Vector2(0, 842);
                                            textureDictionary.Add("desarc1", FromTexture(0 + start.X, 0 + start.Y, 60, 88, ref sheet));
                                            textureDictionary.Add("jun1", FromTexture(60 + start.X, 0 + start.Y, 60, 88, ref sheet));
                                            textureDictionary.Add("mou1", FromTexture(120 + start.X, 0 + start.Y, 60, 88, ref sheet));
                                        }
                                        break;
                                    case ("He"):
                                        // Switching on variationSet with separate case sections
                                        // keeps each He variation's long key list apart.
                                        switch (variationSet)
                                        {
                                            case (0):
                                                // Variation 0 uses absolute coordinates from the
                                                // sheet's top-left corner. Matching is by substring,
                                                // so "jun" takes every key containing it:
                                                // arcdesjunBla2 and the other arcdesjun keys,
                                                // junHat1–6, and junmoulabFir1 as well.
                                                textureDictionary.Add("arcdesBla1", FromTexture(936, 0, 76, 74, ref sheet));
                                                textureDictionary.Add("arcdesjunBla2", FromTexture(540, 128, 78, 96, ref sheet));
                                                textureDictionary.Add("arcdesjunBla3", FromTexture(1086, 76, 50, 96, ref sheet));
                                                textureDictionary.Add("arcdesjunlabBla4", FromTexture(1088, 0, 62, 76, ref sheet));
                                                textureDictionary.Add("arcdesjunmouGre3", FromTexture(1136, 76, 48, 96, ref sheet));
                                                textureDictionary.Add("arcdesjunmoulabGre1", FromTexture(1150, 0, 62, 76, ref sheet));
                                                textureDictionary.Add("arcdesjunmoulabGre2", FromTexture(858, 0, 78, 44, ref sheet));
                                                textureDictionary.Add("arcdesjunmoulabWhi1", FromTexture(1006, 150, 62, 76, ref sheet));
                                                textureDictionary.Add("arcdesjunmoulabWhi2", FromTexture(696, 172, 78, 44, ref sheet));
                                                textureDictionary.Add("arcdesjunmouWhi3", FromTexture(1184, 76, 48, 96, ref sheet));
                                                textureDictionary.Add("arcHat1", FromTexture(366, 176, 88, 68, ref sheet));
                                                textureDictionary.Add("arcjunBla6", FromTexture(230, 192, 7, 46, ref sheet));
                                                textureDictionary.Add("desBla5", FromTexture(778, 96, 76, 76, ref sheet));
                                                textureDictionary.Add("desHat1", FromTexture(458, 0, 82, 76, ref sheet));
                                                textureDictionary.Add("desHat2", FromTexture(458, 76, 82, 76, ref sheet));
                                                // The 2 × 2 crops at (0, 230) and (0, 232) are cut
                                                // and matched like any other entry.
                                                textureDictionary.Add("deslabNoH1", FromTexture(0, 230, 2, 2, ref sheet));
                                                textureDictionary.Add("deslabNoH2", FromTexture(0, 232, 2, 2, ref sheet));
                                                textureDictionary.Add("junHat1", FromTexture(252, 0, 114, 96, ref sheet));
                                                textureDictionary.Add("junHat2", FromTexture(116, 128, 114, 102, ref sheet));
                                                textureDictionary.Add("junHat3", FromTexture(366, 0, 92, 88, ref sheet));
                                                textureDictionary.Add("junHat4", FromTexture(252, 96, 114, 96, ref sheet));
                                                textureDictionary.Add("junHat5", FromTexture(0, 128, 116, 102, ref sheet));
                                                textureDictionary.Add("junHat6", FromTexture(366, 88, 92, 88, ref sheet));
                                                textureDictionary.Add("junmoulabFir1", FromTexture(1012, 60, 74, 90, ref sheet));
                                                textureDictionary.Add("labBla1", FromTexture(618, 160, 78, 76, ref sheet));
                                                textureDictionary.Add("labBla2", FromTexture(850, 192, 76, 60, ref sheet));
                                                textureDictionary.Add("labGre1", FromTexture(700, 96, 78, 76, ref sheet));
                                                textureDictionary.Add("labGre2", FromTexture(930, 146, 76, 60, ref sheet));
                                                textureDictionary.Add("labWhi1", FromTexture(858, 44, 76, 76, ref sheet));
                                                textureDictionary.Add("labWhi2", FromTexture(1012, 0, 76, 60, ref sheet));
                                                textureDictionary.Add("mouBlo4", FromTexture(854, 120, 76, 72, ref sheet));
                                                textureDictionary.Add("mouBlo7", FromTexture(622, 64, 78, 96, ref sheet));
                                                textureDictionary.Add("mouBro4", FromTexture(774, 172, 76, 74, ref sheet));
                                                textureDictionary.Add("mouBro7", FromTexture(702, 0, 78, 96, ref sheet));
                                                textureDictionary.Add("mouHat1", FromTexture(540, 0, 82, 64, ref sheet));
                                                textureDictionary.Add("mouHat2", FromTexture(622, 0, 80, 64, ref sheet));
                                                textureDictionary.Add("mouHat3", FromTexture(540, 64, 82, 64, ref sheet));
                                                textureDictionary.Add("mouHat4", FromTexture(458, 152, 82, 64, ref sheet));
                                                textureDictionary.Add("mouHat5", FromTexture(128, 0, 124, 124, ref sheet));
                                                textureDictionary.Add("mouHat6", FromTexture(0, 0, 128, 128, ref sheet));
                                                textureDictionary.Add("mouNoH", FromTexture(2, 230, 2, 2, ref sheet));
                                                textureDictionary.Add("mouOra4", FromTexture(934, 74, 76, 72, ref sheet));
                                                textureDictionary.Add("mouOra7", FromTexture(780, 0, 78, 96, ref sheet));
                                                break;
                                            case (1):
                                                // A C# switch block is one declaration space for all
                                                // its case sections. A start declared here is
                                                // therefore in scope for the whole switch, which is
                                                // why case 2 declares newStart instead.
                                                Vector2 start = new Vector2(0, 252);
                                                // Only start.Y is applied; the X values are
                                                // absolute. Example: arcdesjunBla1 is cut at (724,
                                                // 138 + 252) = (724, 390), 72 × 66.
                                                textureDictionary.Add("arcdesjunBla1", FromTexture(724f, 138 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("arcdesjungBla6", FromTexture(366f, 0 + start.Y, 72, 100, ref sheet));
                                                textureDictionary.Add("arcdesjungBla7", FromTexture(292f, 102 + start.Y, 72, 100, ref sheet));
                                                textureDictionary.Add("arcdesjungBla8", FromTexture(438f, 0 + start.Y, 72, 100, ref sheet));
                                                textureDictionary.Add("arcdesjungBla9", FromTexture(798f, 68 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("arcdesjunGre1", FromTexture(870f, 0 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("arcdesjunGre2", FromTexture(146f, 170 + start.Y, 72, 70, ref sheet));
                                                textureDictionary.Add("arcdesjunGre6", FromTexture(148f, 68 + start.Y, 72, 102, ref sheet));
                                                textureDictionary.Add("arcdesjunlabBla2", FromTexture(726f, 70 + start.Y, 72, 68, ref sheet));
                                                textureDictionary.Add("arcdesjunmouGre7", FromTexture(364f, 102 + start.Y, 72, 100, ref sheet));
                                                textureDictionary.Add("arcdesjunmouGre8", FromTexture(222f, 0 + start.Y, 72, 102, ref sheet));
                                                textureDictionary.Add("arcdesjunmouWhi7", FromTexture(294f, 0 + start.Y, 72, 102, ref sheet));
                                                textureDictionary.Add("arcdesjunmouWhi8", FromTexture(74f, 134 + start.Y, 72, 104, ref sheet));
                                                textureDictionary.Add("arcdesjunmouWhi9", FromTexture(726f, 0 + start.Y, 72, 70, ref sheet));
                                                textureDictionary.Add("arcdesjunWhi1", FromTexture(652f, 100 + start.Y, 72, 70, ref sheet));
                                                textureDictionary.Add(" arcdesjunWhi6", FromTexture(436f, 100 + start.Y, 72, 100, ref sheet));
                                                textureDictionary.Add("desBan1", FromTexture(0f, 0 + start.Y, 74, 68, ref sheet));
                                                textureDictionary.Add("desBan2", FromTexture(74f, 0 + start.Y, 74, 68, ref sheet));
                                                textureDictionary.Add("desBan3", FromTexture(148f, 0 + start.Y, 74, 68, ref sheet));
                                                textureDictionary.Add("desBan4", FromTexture(0f, 68 + start.Y, 74, 68, ref sheet));
                                                textureDictionary.Add("desBan5", FromTexture(0f, 136 + start.Y, 74, 68, ref sheet));
                                                textureDictionary.Add("desBan6", FromTexture(74f, 68 + start.Y, 74, 66, ref sheet));
                                                textureDictionary.Add("desjunGre9", FromTexture(798f, 134 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("desjunlabBla4", FromTexture(288f, 204 + start.Y, 70, 50, ref sheet));
                                                textureDictionary.Add("desjunlabGre4", FromTexture(0f, 204 + start.Y, 70, 52, ref sheet));
                                                textureDictionary.Add("desjunlabWhi4", FromTexture(358f, 202 + start.Y, 70, 50, ref sheet));
                                                textureDictionary.Add("desjunWhi2", FromTexture(870f, 66 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("deslabBla3", FromTexture(1014f, 52 + start.Y, 68, 42, ref sheet));
                                                textureDictionary.Add("deslabBla5", FromTexture(1082f, 0 + start.Y, 68, 42, ref sheet));
                                                textureDictionary.Add("deslabGre5", FromTexture(498f, 200 + start.Y, 70, 42, ref sheet));
                                                textureDictionary.Add("deslabWhi5", FromTexture(568f, 200 + start.Y, 70, 42, ref sheet));
                                                textureDictionary.Add("labBla10", FromTexture(1014f, 178 + start.Y, 66, 24, ref sheet));
                                                textureDictionary.Add("labBla11", FromTexture(1082f, 84 + start.Y, 66, 50, ref sheet));
                                                textureDictionary.Add("labBla3", FromTexture(724f, 204 + start.Y, 70, 42, ref sheet));
                                                textureDictionary.Add("labGre10", FromTexture(1150f, 42 + start.Y, 66, 24, ref sheet));
                                                textureDictionary.Add("labGre11", FromTexture(218f, 204 + start.Y, 70, 52, ref sheet));
                                                textureDictionary.Add("labGre3", FromTexture(428f, 202 + start.Y, 70, 44, ref sheet));
                                                textureDictionary.Add("labWhi10", FromTexture(1004f, 202 + start.Y, 66, 24, ref sheet));
                                                textureDictionary.Add("labWhi11", FromTexture(1014f, 0 + start.Y, 68, 52, ref sheet));
                                                textureDictionary.Add("labWhi3", FromTexture(794f, 204 + start.Y, 70, 42, ref sheet));
                                                textureDictionary.Add("mouBlo1", FromTexture(942f, 0 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("mouBlo2", FromTexture(870f, 132 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("mouBlo3", FromTexture(864f, 200 + start.Y, 70, 42, ref sheet));
                                                textureDictionary.Add("mouBlo5", FromTexture(934f, 198 + start.Y, 70, 42, ref sheet));
                                                textureDictionary.Add("mouBlo6", FromTexture(654f, 0 + start.Y, 72, 98, ref sheet));
                                                textureDictionary.Add("mouBlo7", FromTexture(510f, 0 + start.Y, 72, 100, ref sheet));
                                                textureDictionary.Add("mouBro1", FromTexture(942f, 66 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("mouBro2", FromTexture(942f, 132 + start.Y, 72, 66, ref sheet));
                                                textureDictionary.Add("mouBro3", FromTexture(1014f, 94 + start.Y, 68, 42, ref sheet));
                                                textureDictionary.Add("mouBro5", FromTexture(1082f, 42 + start.Y, 68, 42, ref sheet));
                                                textureDictionary.Add("mouBro6", FromTexture(580f, 100 + start.Y, 72, 98, ref sheet));
                                                textureDictionary.Add("mouBro7", FromTexture(220f, 102 + start.Y, 72, 102, ref sheet));
                                                textureDictionary.Add("mouOra1", FromTexture(798f, 0 + start.Y, 72, 68, ref sheet));
                                                textureDictionary.Add("mouOra2", FromTexture(652f, 170 + start.Y, 72, 68, ref sheet));
                                                textureDictionary.Add("mouOra3", FromTexture(1014f, 136 + start.Y, 68, 42, ref sheet));
                                                textureDictionary.Add("mouOra5", FromTexture(1150f, 0 + start.Y, 68, 42, ref sheet));
                                                textureDictionary.Add("mouOra6", FromTexture(582f, 0 + start.Y, 72, 100, ref sheet));
                                                textureDictionary.Add("mouOra7", FromTexture(508f, 100 + start.Y, 7, 100, ref sheet));
                                                break;
                                            case (2):
                                                // This origin puts the row at y 784. The three
                                                // 72-wide crops start at x 0, 72 and 144.
                                                Vector2 newStart = new Vector2(0, 784);
                                                textureDictionary.Add("desarclab1", FromTexture(0f, 0 + newStart.Y, 72, 58, ref sheet));
                                                textureDictionary.Add("junlab1", FromTexture(72f, 0 + newStart.Y, 72, 58, ref sheet));
                                                textureDictionary.Add("moulab1", FromTexture(144f, 0 + newStart.Y, 72, 58, ref sheet));
                                                break;
                                        }
                                        break;
                                    case ("SFA"):
                                        if (variationSet == 0)
                                        {
                                            // These are two separate ifs rather than else-if. Only
                                            // one can be true for a given variationSet, so each
                                            // pass adds at most one group.
                                            textureDictionary.Add("lab1", FromTexture(400, 738, 34, 40, ref sheet));
                                        }
                                        if (variationSet == 2)
                                        {
                                            Vector2 start = new Vector2(180, 888);
                                            textureDictionary.Add("desarclab1", FromTexture(0 + start.X, 0 + start.Y, 36, 70, ref sheet));
                                            textureDictionary.Add("junlab1", FromTexture(36 + start.X, 0 + start.Y, 36, 70, ref sheet));
                                            textureDictionary.Add("moulab1", FromTexture(72 + start.X, 0 + start.Y, 36, 70, ref sheet));
                                        }
                                        break;
                                    case ("SUA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("lab1", FromTexture(484, 678, 46, 68, ref sheet));
                                        }
                                        if (variationSet == 1)
                                        {
                                            // The float literals pick the float overload together
                                            // with start.Y. desarc1, jun1 and mou1 are cut at x 0,
                                            // 46 and 92, all at y 930.
                                            Vector2 start = new Vector2(0, 930);
                                            textureDictionary.Add("desarc1", FromTexture(0f, 0 + start.Y, 46, 68, ref sheet));
                                            textureDictionary.Add("jun1", FromTexture(46f, 0 + start.Y, 46, 68, ref sheet));
                                            textureDictionary.Add("mou1", FromTexture(92f, 0 + start.Y, 46, 68, ref sheet));
                                        }
                                        break;
                                    case ("WH"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(0, 508);
                                            // Every key here contains "gen", so an abbreviation
                                            // none of them contains, such as "lab", reaches all
                                            // five through the fallback, filling slot 0 with
                                            // gen1–gen5.
                                            textureDictionary.Add("gen1", FromTexture(462f + start.X, 0 + start.Y, 142, 56, ref sheet));
                                            textureDictionary.Add("gen2", FromTexture(170f + start.X, 0 + start.Y, 146, 66, ref sheet));
                                            textureDictionary.Add("gen3", FromTexture(604f + start.X, 0 + start.Y, 98, 44, ref sheet));
                                            textureDictionary.Add("gen4", FromTexture(316f + start.X, 0 + start.Y, 146, 50, ref sheet));
                                            textureDictionary.Add("gen5", FromTexture(0f + start.X, 0 + start.Y, 170, 48, ref sheet));
                                        }
                                        if (variationSet == 2)
                                        {
                                            Vector2 start = new Vector2(180, 842);
                                            // The origin (180, 842) gives desarclab1 at x 180,
                                            // junlab1 at 220 and moulab1 at 260, each 40 × 46.
                                            textureDictionary.Add("desarclab1", FromTexture(0 + start.X, 0 + start.Y, 40, 46, ref sheet));
                                            textureDictionary.Add("junlab1", FromTexture(40 + start.X, 0 + start.Y, 40, 46, ref sheet));
                                            textureDictionary.Add("moulab1", FromTexture(80 + start.X, 0 + start.Y, 40, 46, ref sheet));
                                        }
                                        break;
                                    case ("WS"):
                                        if (variationSet == 0)
                                        {
                                            // Absolute coordinates: one 42 × 22 crop at (0, 998).
                                            // lab1 is taken only when the abbreviation appears in
                                            // "lab1".
                                            textureDictionary.Add("lab1", FromTexture(0, 998, 42, 22, ref sheet));
                                        }
                                        if (variationSet == 1)
                                        {
                                            Vector2 start = new Vector2(216, 784);
                                            textureDictionary.Add("desarc1", FromTexture(0 + start.X, 0 + start.Y, 32, 22, ref sheet));
                                            textureDictionary.Add("jun1", FromTexture(32 + start.X, 0 + start.Y, 32, 22, ref sheet));
                                            textureDictionary.Add("mou1", FromTexture(64 + start.X, 0 + start.Y, 32, 22, ref sheet));
                                        }
                                        break;
                                    case ("WUA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("lab1", FromTexture(210, 958, 34, 40, ref sheet));
                                        }
                                        if (variationSet == 2)
                                        {
                                            Vector2 start = new Vector2(344, 784);
                                            textureDictionary.Add("desarclab1", FromTexture(0 + start.X, 0 + start.Y, 28, 42, ref sheet));
                                            textureDictionary.Add("junlab1", FromTexture(28 + start.X, 0 + start.Y, 28, 42, ref sheet));
                                            textureDictionary.Add("moulab1", FromTexture(56 + start.X, 0 + start.Y, 28, 42, ref sheet));
                                        }
                                        break;
                                }
                                break;
                            case ("bo-LE"):
                                // Every bo-LE key starts with "mou", and none contains "gen". With
                                // "mou", each folder fills its one populated slot; an abbreviation
                                // found in none of these keys, such as "lab", adds nothing. Bo and
                                // He use variation 2, WH uses 1, and the rest use 0.
                                switch (currentFolderName)
                                {
                                    case ("BA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("moubaz", FromTexture(0, 0, 326, 168, ref sheet));
                                        }
                                        break;
                                    case ("BF"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("moubF", FromTexture(232, 302, 64, 80, ref sheet));
                                        }
                                        break;
                                    case ("BL"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("moubL", FromTexture(276, 168, 50, 130, ref sheet));
                                        }
                                        break;
                                    case ("Bo"):
                                        if (variationSet == 2)
                                        {
                                            textureDictionary.Add("moubody", FromTexture(0, 320, 150, 212, ref sheet));
                                        }
                                        break;
                                    case ("FF"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("moufF", FromTexture(274, 382, 44, 78, ref sheet));
                                        }
                                        break;
                                    case ("FL"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("moufL", FromTexture(150, 456, 48, 126, ref sheet));
                                        }
                                        break;
                                    case ("He"):
                                        if (variationSet == 2)
                                        {
                                            textureDictionary.Add("mouhead", FromTexture(0, 168, 190, 152, ref sheet));
                                        }
                                        break;
                                    case ("SFA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("mousFA", FromTexture(0, 532, 70, 138, ref sheet));
                                        }
                                        break;
                                    case ("SUA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("mousUA", FromTexture(190, 168, 86, 134, ref sheet));
                                        }
                                        break;
                                    case ("WFA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("mouwFa", FromTexture(228, 382, 46, 122, ref sheet));
                                        }
                                        break;
                                    case ("WH"):
                                        if (variationSet == 1)
                                        {
                                            textureDictionary.Add("mouwH", FromTexture(150, 366, 78, 90, ref sheet));
                                        }
                                        break;
                                    case ("WS"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("mouwS", FromTexture(150, 320, 82, 46, ref sheet));
                                        }
                                        break;
                                    case ("WUA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("mouwUA", FromTexture(70, 532, 54, 84, ref sheet));
                                        }
                                        break;
                                }
                                break;
                            case ("bo-SR"):
                                // This break leaves switch(name), not the variation loop. So for
                                // bo-SR only variation 0 is ever cropped, and slots 1 and 2 get
                                // nothing.
                                if (variationSet != 0)
                                {
                                    break;
                                }
                                switch (currentFolderName)
                                {
                                    case ("Bo"):
                                        // Every bo-SR key starts with "lab" and none contains
                                        // "gen". With "lab", each folder's single crop goes to
                                        // slot 0; with "mou", nothing is added.
                                        textureDictionary.Add("labBo", FromTexture(0, 0, 240, 300, ref sheet));
                                        break;
                                    case ("He"):
                                        textureDictionary.Add("labHe", FromTexture(0, 1080, 90, 120, ref sheet));
                                        break;
                                    case ("Ja"):
                                        textureDictionary.Add("labJa", FromTexture(0, 870, 120, 120, ref sheet));
                                        break;
                                    case ("LB"):
                                        textureDictionary.Add("labLB", FromTexture(180, 300, 60, 60, ref sheet));
                                        break;
                                    case ("LFA"):
                                        textureDictionary.Add("labLFA", FromTexture(120, 870, 120, 90, ref sheet));
                                        break;
                                    case ("LH"):
                                        textureDictionary.Add("labLH", FromTexture(0, 300, 180, 210, ref sheet));
                                        break;
                                    case ("LL"):
                                        textureDictionary.Add("labLL", FromTexture(0, 720, 120, 150, ref sheet));
                                        break;
                                    case ("LUA"):
                                        textureDictionary.Add("labLUA", FromTexture(120, 960, 90, 105, ref sheet));
                                        break;
                                    case ("RB"):
                                        textureDictionary.Add("labRB", FromTexture(180, 360, 60, 60, ref sheet));
                                        break;
                                    case ("RFA"):
                                        textureDictionary.Add("labRFA", FromTexture(0, 990, 120, 90, ref sheet));
                                        break;
                                    case ("RH"):
                                        textureDictionary.Add("labRH", FromTexture(0, 510, 180, 210, ref sheet));
                                        break;
                                    case ("RL"):
                                        textureDictionary.Add("labRL", FromTexture(120, 720, 120, 150, ref sheet));
                                        break;
                                    case ("RUA"):
                                        textureDictionary.Add("labRUA", FromTexture(90, 1080, 90, 105, ref sheet));
                                        break;
                                }
                                break;
                            case ("bo-BG"):
                                // Same variation gate as bo-SR: only slot 0 is ever filled for
                                // bo-BG.
                                if (variationSet != 0)
                                {
                                    break;
                                }
                                switch (currentFolderName)
                                {
                                    case ("BA"):
                                        textureDictionary.Add("junBA", FromTexture(0, 840, 240, 120, ref sheet));
                                        break;
                                    case ("BH"):
                                        textureDictionary.Add("junBH", FromTexture(240, 840, 180, 120, ref sheet));
                                        break;
                                    case ("FA"):
                                        textureDictionary.Add("junFA", FromTexture(390, 600, 240, 120, ref sheet));
                                        break;
                                    case ("FH"):
                                        textureDictionary.Add("junFH", FromTexture(390, 720, 180, 120, ref sheet));
                                        break;
                                    case ("He"):
                                        // The largest crop in this table, 1320 × 600 = 792,000
                                        // pixels. FromTexture allocates a Color buffer of that
                                        // length before copying.
                                        textureDictionary.Add("junHe", FromTexture(0, 0, 1320, 600, ref sheet));
                                        break;
                                    case ("Ja"):
                                        textureDictionary.Add("junJa", FromTexture(0, 600, 390, 240, ref sheet));
                                        break;
                                }
                                break;
                            case ("bo-PB"):
                                // Same variation gate: only slot 0 is filled for bo-PB. Every key
                                // starts with "moo".
                                if (variationSet != 0)
                                {
                                    break;
                                }
                                switch (currentFolderName)
                                {
                                    case ("Bo"):
                                        // 750 × 675 = 506,250 pixels. The He crop begins at y 675,
                                        // directly below this one.
                                        textureDictionary.Add("mooBo", FromTexture(0, 0, 750, 675, ref sheet));
                                        break;
                                    case ("He"):
                                        textureDictionary.Add("mooHe", FromTexture(0, 675, 338, 338, ref sheet));
                                        break;
                                    case ("LB"):
                                        textureDictionary.Add("mooLB", FromTexture(0, 1013, 150, 150, ref sheet));
                                        break;
                                    case ("LT"):
                                        textureDictionary.Add("mooLT", FromTexture(338, 675, 150, 300, ref sheet));
                                        break;
                                    case ("RB"):
                                        textureDictionary.Add("mooRB", FromTexture(0, 1163, 150, 150, ref sheet));
                                        break;
                                    case ("RT"):
                                        textureDictionary.Add("mooRT", FromTexture(488, 675, 150, 300, ref sheet));
                                        break;
                                }
                                break;
                            case ("bo-PA"):
                                // Same variation gate: only slot 0 is filled for bo-PA.
                                if (variationSet != 0)
                                {
                                    break;
                                }
                                switch (currentFolderName)
                                {
                                    case ("Ar"):
                                        textureDictionary.Add("mooAr", FromTexture(0, 563, 300, 600, ref sheet));
                                        break;
                                    case ("Ha"):
                                        textureDictionary.Add("mooHa", FromTexture(0, 0, 375, 375, ref sheet));
                                        break;
                                    case ("Sp"):
                                        // Ar and Sp both register under the key mooAr. They are
                                        // different folders, so they never share one dictionary
                                        // pass, and Add does not throw.
                                        textureDictionary.Add("mooAr", FromTexture(0, 375, 375, 188, ref sheet));
                                        break;
                                }
                                break;
                            case ("bo-SC"):
                                // bo-SC crops are absolute and almost every key is arcdes1. With
                                // "arc" or "des", each folder's crop is taken for whichever
                                // variation holds it. WUA and He fill two or three slots.
                                switch (currentFolderName)
                                {
                                    case ("BF"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(278, 88, 32, 40, ref sheet));
                                        }
                                        break;
                                    case ("BL"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(242, 136, 28, 60, ref sheet));
                                        }
                                        break;
                                    case ("FF"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(334, 84, 22, 40, ref sheet));
                                        }
                                        break;
                                    case ("FL"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(270, 136, 22, 58, ref sheet));
                                        }
                                        break;
                                    case ("WFA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(310, 84, 24, 62, ref sheet));
                                        }
                                        break;
                                    case ("SFA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(142, 120, 60, 96, ref sheet));
                                        }
                                        break;
                                    case ("SUA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(300, 0, 60, 84, ref sheet));
                                        }
                                        break;
                                    case ("WS"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(0, 178, 60, 24, ref sheet));
                                        }
                                        break;
                                    case ("WUA"):
                                        // WUA fills slot 0 with a 36 × 48 crop and slot 1 with a
                                        // 28 × 42 crop; slot 2 stays empty.
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(24, 88, 36, 48, ref sheet));
                                        }
                                        else if (variationSet == 1)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(202, 188, 28, 42, ref sheet));
                                        }
                                        break;
                                    case ("Bo"):
                                        if (variationSet == 1)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(72, 120, 70, 102, ref sheet));
                                        }
                                        if (variationSet == 2)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(240, 0, 60, 88, ref sheet));
                                        }
                                        break;
                                    case ("He"):
                                        // He fills all three slots. Variation 0 uses the key
                                        // arcdesBla1, which still contains both "arc" and "des".
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("arcdesBla1", FromTexture(0, 0, 120, 120, ref sheet));
                                        }
                                        else if (variationSet == 1)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(120, 0, 120, 120, ref sheet));
                                        }
                                        else
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(0, 120, 72, 58, ref sheet));
                                        }
                                        break;
                                    case ("WH"):
                                        if (variationSet == 1)
                                        {
                                            textureDictionary.Add("arcdes1", FromTexture(202, 120, 40, 46, ref sheet));
                                        }
                                        break;
                                }
                                break;
                            case ("MU"):
                                // Every MU key starts with "labmoo", so "lab" takes every crop of
                                // a populated slot. "mou" takes none, because the key reads m-o-o,
                                // and no key contains "gen".
                                switch (currentFolderName)
                                {
                                    case ("BL"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(314, 0, 28, 60, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(244, 70, 82, 60, ref sheet));
                                        }
                                        break;
                                    case ("FL"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(342, 0, 22, 58, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(292, 126, 22, 58, ref sheet));
                                        }
                                        break;
                                    case ("SUA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(198, 0, 46, 68, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(0, 116, 46, 68, ref sheet));
                                        }
                                        break;
                                    case ("WFA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(244, 130, 24, 62, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(308, 60, 24, 62, ref sheet));
                                        }
                                        break;
                                    case ("WS"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(40, 208, 32, 22, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(72, 208, 32, 22, ref sheet));
                                        }
                                        break;
                                    case ("WUA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(280, 42, 28, 42, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(272, 84, 28, 42, ref sheet));
                                        }
                                        break;
                                    case ("BF"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(172, 88, 36, 70, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(126, 134, 36, 70, ref sheet));
                                            // The same rectangle (280, 0, 34, 42) is cut for both
                                            // BF labmoo3 and WH labmoo3. Each call makes its own
                                            // texture, so the two are separate objects.
                                            textureDictionary.Add("labmoo3", FromTexture(280, 0, 34, 42, ref sheet));
                                            textureDictionary.Add("labmoo4", FromTexture(46, 116, 40, 46, ref sheet));
                                            textureDictionary.Add("labmoo5", FromTexture(0, 184, 40, 46, ref sheet));
                                        }
                                        break;
                                    case ("FF"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(208, 68, 36, 70, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(168, 158, 36, 70, ref sheet));
                                            textureDictionary.Add("labmoo3", FromTexture(332, 60, 24, 40, ref sheet));
                                            textureDictionary.Add("labmoo4", FromTexture(86, 112, 40, 46, ref sheet));
                                            textureDictionary.Add("labmoo5", FromTexture(46, 162, 40, 46, ref sheet));
                                        }
                                        break;
                                    case ("SFA"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(0, 0, 72, 58, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(0, 58, 72, 58, ref sheet));
                                            textureDictionary.Add("labmoo3", FromTexture(208, 138, 36, 70, ref sheet));
                                            textureDictionary.Add("labmoo4", FromTexture(244, 0, 36, 70, ref sheet));
                                        }
                                        break;
                                    case ("WH"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(132, 88, 40, 46, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(86, 158, 40, 46, ref sheet));
                                            textureDictionary.Add("labmoo3", FromTexture(280, 0, 34, 42, ref sheet));
                                            textureDictionary.Add("labmoo4", FromTexture(268, 130, 24, 40, ref sheet));
                                        }
                                        break;
                                    case ("Bo"):
                                        // Variations 1 and 2 get identical rectangles but separate
                                        // textures, since FromTexture allocates on every call.
                                        if (variationSet == 1 || variationSet == 2)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(72, 24, 60, 88, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(138, 0, 60, 88, ref sheet));
                                        }
                                        break;
                                    case ("He"):
                                        if (variationSet == 0)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(72, 0, 66, 24, ref sheet));
                                        }
                                        else if (variationSet == 2)
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(0, 0, 72, 58, ref sheet));
                                            textureDictionary.Add("labmoo2", FromTexture(0, 58, 72, 58, ref sheet));
                                        }
                                        break;
                                }
                                break;
                            case ("ST"):
                                // Same variation gate: only slot 0 is filled for ST.
                                if (variationSet != 0)
                                {
                                    break;
                                }
                                switch (currentFolderName)
                                {
                                    // The braces only make a block. SBa uses absolute coordinates,
                                    // with labmoo1 on top and moujundes1 directly below at y 196.
                                    case ("SBa"):
                                        {
                                            textureDictionary.Add("labmoo1", FromTexture(0, 0, 296, 196, ref sheet));
                                            textureDictionary.Add("moujundes1", FromTexture(0, 196, 288, 192, ref sheet));
                                        }
                                        break;
                                    case ("SBe"):
                                        {
                                            // Inside a braced block, start is local to that block,
                                            // so each ST case can declare its own start without
                                            // clashing.
                                            Vector2 start = new Vector2(0, 412);
                                            textureDictionary.Add("labmoo1", FromTexture(0 + start.X, 0 + start.Y, 92, 98, ref sheet));
                                            textureDictionary.Add("moujundes1", FromTexture(92 + start.X, 0 + start.Y, 88, 80, ref sheet));
                                        }
                                        break;
                                    case ("SCh"):
                                        {
                                            Vector2 start = new Vector2(488, 170);
                                            textureDictionary.Add("labmoo1", FromTexture(0 + start.X, 0 + start.Y, 160, 116, ref sheet));
                                            textureDictionary.Add("moujundes1", FromTexture(0 + start.X, 116 + start.Y, 156, 116, ref sheet));
                                        }
                                        break;
                                    case ("SCr"):
                                        {
                                            Vector2 start = new Vector2(296, 0);
                                            textureDictionary.Add("labmoo1", FromTexture(0 + start.X, 0 + start.Y, 126, 170, ref sheet));
                                            textureDictionary.Add("moujundes1", FromTexture(126 + start.X, 0 + start.Y, 112, 164, ref sheet));
                                        }
                                        break;
                                    case ("SHo"):
                                        {
                                            Vector2 start = new Vector2(534, 0);
                                            textureDictionary.Add("labmoo1", FromTexture(0 + start.X, 78 + start.Y, 154, 86, ref sheet));
                                            textureDictionary.Add("moujundes1", FromTexture(0 + start.X, 0 + start.Y, 164, 78, ref sheet));
                                        }
                                        break;
                                    case ("SNo"):
                                        {
                                            Vector2 start = new Vector2(296, 170);
                                            textureDictionary.Add("labmoo1", FromTexture(0 + start.X, 0 + start.Y, 96, 120, ref sheet));
                                            textureDictionary.Add("moujundes1", FromTexture(96 + start.X, 0 + start.Y, 96, 120, ref sheet));
                                        }
                                        break;
                                    case ("FL"):
                                        {
                                            Vector2 start = new Vector2(180, 412);
                                            textureDictionary.Add("deslab1", FromTexture(0 + start.X, 0 + start.Y, 22, 58, ref sheet));
                                            textureDictionary.Add("jun1", FromTexture(22 + start.X, 0 + start.Y, 22, 58, ref sheet));
                                            textureDictionary.Add("mou1", FromTexture(44 + start.X, 0 + start.Y, 22, 58, ref sheet));
                                        }
                                        break;
                                    case ("BF"):
                                        // moujundeslab1 contains "mou", "jun", "des" and "lab", so
                                        // any of those abbreviations takes it.
                                        textureDictionary.Add("moujundeslab1", FromTexture(296, 350, 34, 42, ref sheet));
                                        break;
                                    case ("BL"):
                                        {
                                            Vector2 start = new Vector2(296, 290);
                                            textureDictionary.Add("deslab1", FromTexture(0 + start.X, 0 + start.Y, 28, 60, ref sheet));
                                            textureDictionary.Add("jun1", FromTexture(28 + start.X, 0 + start.Y, 28, 60, ref sheet));
                                            textureDictionary.Add("mou1", FromTexture(56 + start.X, 0 + start.Y, 28, 60, ref sheet));
                                        }
                                        break;
                                    case ("FF"):
                                        textureDictionary.Add("moujundeslab1", FromTexture(180, 470, 24, 40, ref sheet));
                                        break;
                                    case ("Sp"):
                                        // A 222 × 24 strip at (0, 388), taken under the same
                                        // substring rule.
                                        textureDictionary.Add("moujundeslab1", FromTexture(0, 388, 222, 24, ref sheet));
                                        break;
                                }
                                break;
                            case ("SW"):
                                // Same variation gate: only slot 0 is filled for SW.
                                if (variationSet != 0)
                                {
                                    break;
                                }
                                switch (currentFolderName)
                                {
                                    // With "lab", labmooBo is taken and with "jun", junBo. "mou"
                                    // is in none of the keys, since labmoo reads m-o-o, so it
                                    // falls back to genBo.
                                    case ("Bo"):
                                        textureDictionary.Add("genBo", FromTexture(0, 154, 60, 52, ref sheet));
                                        textureDictionary.Add("junBo", FromTexture(0, 0, 144, 96, ref sheet));
                                        textureDictionary.Add("labmooBo", FromTexture(68, 96, 60, 52, ref sheet));
                                        break;
                                    case ("He"):
                                        textureDictionary.Add("genHe", FromTexture(144, 0, 72, 54, ref sheet));
                                        textureDictionary.Add("junHe", FromTexture(144, 54, 72, 46, ref sheet));
                                        textureDictionary.Add("labmooHe", FromTexture(0, 96, 68, 58, ref sheet));
                                        break;
                                    case ("Li"):
                                        // The Li folder holds two crops per group, LEG and WIN.
                                        // Both are taken together because they share the prefix
                                        // being matched.
                                        textureDictionary.Add("genLEG", FromTexture(60, 154, 42, 72, ref sheet));
                                        textureDictionary.Add("genWIN", FromTexture(276, 0, 30, 124, ref sheet));
                                        textureDictionary.Add("junLEG", FromTexture(128, 100, 42, 72, ref sheet));
                                        textureDictionary.Add("junWIN", FromTexture(246, 0, 30, 126, ref sheet));
                                        textureDictionary.Add("labmooLEG", FromTexture(170, 100, 42, 72, ref sheet));
                                        textureDictionary.Add("labmooWIN", FromTexture(216, 0, 30, 132, ref sheet));
                                        break;
                                }
                                break;
                            case ("YE"):
                                // YE folders crop one image per prefix: arc, jun, lab and mou. No
                                // YE key contains "des" or "gen", so with "des" every YE slot
                                // stays empty.
                                switch (currentFolderName)
                                {
                                    case ("BF"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(0, 1034);
                                            textureDictionary.Add("arcBF", FromTexture(0 + start.X, 0 + start.Y, 105, 90, ref sheet));
                                            textureDictionary.Add("junBF", FromTexture(105 + start.X, 0 + start.Y, 105, 82, ref sheet));
                                            textureDictionary.Add("labBF", FromTexture(210 + start.X, 0 + start.Y, 105, 82, ref sheet));
                                            textureDictionary.Add("mouBF", FromTexture(315 + start.X, 0 + start.Y, 105, 82, ref sheet));
                                        }
                                        break;
                                    case ("BL"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(1000, 360);
                                            textureDictionary.Add("mouBL", FromTexture(0 + start.X, 0 + start.Y, 72, 178, ref sheet));
                                            textureDictionary.Add("arcBL", FromTexture(72 + start.X, 0 + start.Y, 72, 178, ref sheet));
                                            textureDictionary.Add("junBL", FromTexture(144 + start.X, 0 + start.Y, 72, 178, ref sheet));
                                            // labBL is cut 73 × 179, one pixel wider and taller
                                            // than the other three; it starts at x 1000 + 216 =
                                            // 1216.
                                            textureDictionary.Add("labBL", FromTexture(216 + start.X, 0 + start.Y, 73, 179, ref sheet));
                                        }
                                        break;
                                    case ("Bo"):
                                        if (variationSet == 1)
                                        {
                                            Vector2 start = new Vector2(420, 1034);
                                            // arcNukCoat contains only "arc", so slot 1 for this
                                            // folder is filled only with that abbreviation.
                                            textureDictionary.Add("arcNukCoat", FromTexture(0 + start.X, 0 + start.Y, 270, 300, ref sheet));
                                        }
                                        if (variationSet == 2)
                                        {
                                            Vector2 start = new Vector2(0, 659);
                                            // Variation 2 of Bo applies only start.Y. arcBo is 180
                                            // wide, and the three 148-wide crops follow at x 180,
                                            // 328 and 476.
                                            textureDictionary.Add("arcBo", FromTexture(0f, 0 + start.Y, 180, 225, ref sheet));
                                            textureDictionary.Add("junBo", FromTexture(180f, 0 + start.Y, 148, 209, ref sheet));
                                            textureDictionary.Add("labBo", FromTexture(328f, 0 + start.Y, 148, 209, ref sheet));
                                            textureDictionary.Add("mouBo", FromTexture(476f, 0 + start.Y, 148, 209, ref sheet));
                                        }
                                        break;
                                    case ("FF"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(0, 1429);
                                            // X is written as an absolute value and only start.Y
                                            // is applied, so junFF is cut at (72, 1429), 72 × 92.
                                            textureDictionary.Add("arcFF", FromTexture(0, 0 + start.Y, 72, 100, ref sheet));
                                            textureDictionary.Add("junFF", FromTexture(72, 0 + start.Y, 72, 92, ref sheet));
                                            textureDictionary.Add("labFF", FromTexture(144, 0 + start.Y, 72, 92, ref sheet));
                                            textureDictionary.Add("mouFF", FromTexture(216, 0 + start.Y, 72, 92, ref sheet));
                                        }
                                        break;
                                    case ("FL"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(624, 663);
                                            textureDictionary.Add("arcFL", FromTexture(0 + start.X, 0 + start.Y, 75, 180, ref sheet));
                                            textureDictionary.Add("junFL", FromTexture(75 + start.X, 0 + start.Y, 75, 180, ref sheet));
                                            textureDictionary.Add("labFL", FromTexture(150 + start.X, 0 + start.Y, 75, 180, ref sheet));
                                            textureDictionary.Add("mouFL", FromTexture(225 + start.X, 0 + start.Y, 75, 180, ref sheet));
                                        }
                                        break;
                                    case ("He"):
                                        if (variationSet == 0)
                                        {
                                            // Absolute coordinates again. With "lab" this slot
                                            // gets nine textures: labBla1, labBlo1, labBro1,
                                            // labGre1, labNoH1–3, labOra1 and labWhi1. With "jun"
                                            // it gets the seven arcjunmouHor crops, and with "arc"
                                            // it gets those seven plus arcNukHat.
                                            textureDictionary.Add("arcNukHat", FromTexture(0, 0, 240, 195, ref sheet));
                                            textureDictionary.Add("arcjunmouHor1", FromTexture(660, 0, 184, 100, ref sheet));
                                            textureDictionary.Add("arcjunmouHor2", FromTexture(2012, 0, 156, 100, ref sheet));
                                            textureDictionary.Add("arcjunmouHor3", FromTexture(844, 0, 184, 96, ref sheet));
                                            textureDictionary.Add("arcjunmouHor4", FromTexture(660, 100, 156, 94, ref sheet));
                                            textureDictionary.Add("arcjunmouHor5", FromTexture(2168, 0, 154, 118, ref sheet));
                                            textureDictionary.Add("arcjunmouHor6", FromTexture(450, 0, 210, 104, ref sheet));
                                            textureDictionary.Add("arcjunmouHor7", FromTexture(240, 0, 210, 118, ref sheet));
                                            textureDictionary.Add("labBla1", FromTexture(1525, 0, 163, 174, ref sheet));
                                            textureDictionary.Add("labBlo1", FromTexture(1851, 0, 161, 174, ref sheet));
                                            textureDictionary.Add("labBro1", FromTexture(1195, 0, 165, 174, ref sheet));
                                            textureDictionary.Add("labGre1", FromTexture(1360, 0, 165, 174, ref sheet));
                                            textureDictionary.Add("labNoH1", FromTexture(240, 118, 2, 2, ref sheet));
                                            textureDictionary.Add("labNoH2", FromTexture(240, 120, 2, 2, ref sheet));
                                            textureDictionary.Add("labNoH3", FromTexture(242, 118, 2, 2, ref sheet));
                                            textureDictionary.Add("labOra1", FromTexture(1688, 0, 163, 174, ref sheet));
                                            textureDictionary.Add("labWhi1", FromTexture(1028, 0, 167, 174, ref sheet));
                                        }
                                        else if (variationSet == 1)
                                        {
                                            Vector2 start = new Vector2(0, 195);
                                            textureDictionary.Add("labBla2", FromTexture(0, 0 + start.Y, 139, 138, ref sheet));
                                            textureDictionary.Add("labBlo2", FromTexture(139, 0 + start.Y, 139, 138, ref sheet));
                                            textureDictionary.Add("labBro2", FromTexture(278, 0 + start.Y, 139, 138, ref sheet));
                                            textureDictionary.Add("labGre2", FromTexture(695, 0 + start.Y, 139, 136, ref sheet));
                                            // labNoB1 is a 136 × 2 strip at (695, 136 + 195) =
                                            // (695, 331); labNoB2 is the same strip shifted to x
                                            // 697.
                                            textureDictionary.Add("labNoB1", FromTexture(695, 136 + start.Y, 136, 2, ref sheet));
                                            textureDictionary.Add("labNoB2", FromTexture(697, 136 + start.Y, 136, 2, ref sheet));
                                            textureDictionary.Add("labOra2", FromTexture(417, 0 + start.Y, 139, 138, ref sheet));
                                            textureDictionary.Add("labWhi2", FromTexture(556, 0 + start.Y, 139, 138, ref sheet));
                                        }
                                        else
                                        {
                                            // Variation 2 crops sit at y 483. Their widths differ
                                            // (165, 165, 161, 155), so the X values are written
                                            // out rather than stepped.
                                            Vector2 start = new Vector2(0, 483);
                                            textureDictionary.Add("arcHe", FromTexture(0, 0 + start.Y, 165, 176, ref sheet));
                                            textureDictionary.Add("junHe", FromTexture(165, 0 + start.Y, 165, 174, ref sheet));
                                            textureDictionary.Add("labHe", FromTexture(491, 0 + start.Y, 155, 106, ref sheet));
                                            textureDictionary.Add("mouHe", FromTexture(330, 0 + start.Y, 161, 161, ref sheet));
                                        }
                                        break;
                                    case ("SFA"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(646, 483);
                                            textureDictionary.Add("arcSFA", FromTexture(0 + start.X, 0 + start.Y, 90, 180, ref sheet));
                                            // These crops are contiguous but not in key order.
                                            // arcSFA spans x 646–735, mouSFA starts at 646 + 90 =
                                            // 736, junSFA at 820 and labSFA at 902.
                                            textureDictionary.Add("junSFA", FromTexture(174 + start.X, 0 + start.Y, 82, 180, ref sheet));
                                            textureDictionary.Add("labSFA", FromTexture(256 + start.X, 0 + start.Y, 74, 180, ref sheet));
                                            textureDictionary.Add("mouSFA", FromTexture(90 + start.X, 0 + start.Y, 84, 180, ref sheet));
                                        }
                                        break;
                                    case ("SH"):
                                        if (variationSet == 1)
                                        {
                                            // Absolute position (1254, 195). Only "arc" fills slot
                                            // 1 for this folder.
                                            textureDictionary.Add("arcNukGlove", FromTexture(1254, 195, 175, 150, ref sheet));
                                        }
                                        else if (variationSet == 2)
                                        {
                                            Vector2 start = new Vector2(0, 333);
                                            // Four 175 × 150 crops at x 0, 175, 350 and 525, all
                                            // at y 333.
                                            textureDictionary.Add("arcSH", FromTexture(0, 0 + start.Y, 175, 150, ref sheet));
                                            textureDictionary.Add("junSH", FromTexture(175, 0 + start.Y, 175, 150, ref sheet));
                                            textureDictionary.Add("labSH", FromTexture(350, 0 + start.Y, 175, 150, ref sheet));
                                            textureDictionary.Add("mouSH", FromTexture(525, 0 + start.Y, 175, 150, ref sheet));
                                        }
                                        break;
                                    case ("SUA"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(834, 195);
                                            textureDictionary.Add("arcSUA", FromTexture(0 + start.X, 0 + start.Y, 105, 165, ref sheet));
                                            textureDictionary.Add("junSUA", FromTexture(105 + start.X, 0 + start.Y, 105, 165, ref sheet));
                                            textureDictionary.Add("labSUA", FromTexture(210 + start.X, 0 + start.Y, 105, 165, ref sheet));
                                            textureDictionary.Add("mouSUA", FromTexture(315 + start.X, 0 + start.Y, 105, 165, ref sheet));
                                        }
                                        break;
                                    case ("WFA"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(0, 1271);
                                            textureDictionary.Add("arcWFA", FromTexture(0, 0 + start.Y, 80, 158, ref sheet));
                                            textureDictionary.Add("junWFA", FromTexture(80, 0 + start.Y, 80, 158, ref sheet));
                                            textureDictionary.Add("labWFA", FromTexture(160, 0 + start.Y, 80, 158, ref sheet));
                                            textureDictionary.Add("mouWFA", FromTexture(240, 0 + start.Y, 80, 158, ref sheet));
                                        }
                                        break;
                                    case ("WH"):
                                        if (variationSet == 1)
                                        {
                                            Vector2 start = new Vector2(0, 884);
                                            // The X values step by 148, but junWH, labWH and mouWH
                                            // are only 80 wide, so the space between them is not
                                            // copied.
                                            textureDictionary.Add("arcWH", FromTexture(0, 0 + start.Y, 148, 150, ref sheet));
                                            textureDictionary.Add("junWH", FromTexture(148, 0 + start.Y, 80, 150, ref sheet));
                                            textureDictionary.Add("labWH", FromTexture(296, 0 + start.Y, 80, 150, ref sheet));
                                            textureDictionary.Add("mouWH", FromTexture(444, 0 + start.Y, 80, 150, ref sheet));
                                        }
                                        break;
                                    case ("WS"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(700, 360);
                                            textureDictionary.Add("arcWS", FromTexture(0 + start.X, 0 + start.Y, 75, 60, ref sheet));
                                            textureDictionary.Add("junWS", FromTexture(75 + start.X, 0 + start.Y, 75, 60, ref sheet));
                                            textureDictionary.Add("labWS", FromTexture(150 + start.X, 0 + start.Y, 75, 60, ref sheet));
                                            textureDictionary.Add("mouWS", FromTexture(225 + start.X, 0 + start.Y, 75, 60, ref sheet));
                                        }
                                        break;
                                    case ("WUA"):
                                        if (variationSet == 0)
                                        {
                                            Vector2 start = new Vector2(0, 1124);
                                            textureDictionary.Add("arcWUA", FromTexture(0, 0 + start.Y, 90, 147, ref sheet));
                                            textureDictionary.Add("junWUA", FromTexture(90, 0 + start.Y, 90, 147, ref sheet));
                                            textureDictionary.Add("labWUA", FromTexture(180, 0 + start.Y, 90, 147, ref sheet));
                                            textureDictionary.Add("mouWUA", FromTexture(270, 0 + start.Y, 90, 147, ref sheet));
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        // Skipping the selection means any textures cropped before the exception
                        // are never added; the next Clear discards them.
                        continue;
                    }

                    // Reset for every variation, so a match found in an earlier variation cannot
                    // carry over and pull in this variation's keys.
                    ext = "No appropriate assets found.";

                    // First pass: does any key contain the abbreviation as a substring?
                    // String.Contains(string) is ordinal and case-sensitive, so "lab" matches
                    // "desarclab1" but "Lab" does not.
                    for (int artSetAbbrevSearch = 0; artSetAbbrevSearch < textureDictionary.Keys.Count; artSetAbbrevSearch++)
                    {
                        // A null abbreviation makes Contains throw ArgumentNullException here,
                        // outside the try, as soon as a variation has any crops. The parameter
                        // must therefore be non-null.
                        if (textureDictionary.Keys.ElementAt(artSetAbbrevSearch).Contains(artSetAbbreviation))
                        {
                            ext = artSetAbbreviation;
                            break;
                        }
                    }
                    // "gen" keys are considered only when no key contains the abbreviation. If any
                    // key matched, "gen" crops without the abbreviation are left out. Example: CM
                    // BF with "mou" has only gen1, so ext becomes "gen" and gen1 is kept.
                    if (ext == "No appropriate assets found.")
                    {
                        for (int artSetAbbrevSearch = 0; artSetAbbrevSearch < textureDictionary.Keys.Count; artSetAbbrevSearch++)
                        {
                            // This fallback searches only for the literal "gen". It is
                            // case-sensitive, so keys like "genBo" and "gen1" qualify.
                            if (textureDictionary.Keys.ElementAt(artSetAbbrevSearch).Contains("gen"))
                            {
                                ext = "gen";
                                break;
                            }
                        }
                    }
                    // Every key containing ext is taken, not just the first, so one slot can get
                    // several alternatives. Example: CM FL variation 2 with "lab" adds desarclab1,
                    // junlab1 and moulab1.
                    if (ext != "No appropriate assets found.")
                    {
                        for (int tdSearch = 0; tdSearch < textureDictionary.Count; tdSearch++)
                        {
                            if (textureDictionary.Keys.ElementAt(tdSearch).Contains(ext))
                            {
                                // Name is set to the key with everything up to and including its
                                // first underscore removed. None of these keys has an underscore,
                                // so IndexOf returns -1, the removal count is 0, and Name is the
                                // whole key, such as "junlab1".
                                textureDictionary[textureDictionary.Keys.ElementAt(tdSearch)].Name = textureDictionary.Keys.ElementAt(tdSearch).Remove(0, textureDictionary.Keys.ElementAt(tdSearch).IndexOf('_') + 1);
                                // Textures are appended in the order the dictionary enumerates its
                                // keys. Crops that are not selected stay only in
                                // textureDictionary, which the next pass clears.
                                listOfJointSpritePackages[folderIndex].listOfTextureLists[variationSet].Add(textureDictionary[textureDictionary.Keys.ElementAt(tdSearch)]);
                            }
                        }
                    }
                }
            }
        }
    }
}
