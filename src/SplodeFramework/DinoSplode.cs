/*
 * Holds the state shared by every part of the game's main XNA Game class: layout and physics
 * constants, loaded art, fonts and audio, the world's entity lists, render targets, and the menu,
 * editor, save and scoring fields. The constructor only configures the graphics device manager: a
 * 1280x720 HiDef back buffer that preserves its contents. XNA then calls Initialize, which builds
 * the object pools, XACT audio, core managers, drawing effects and full-screen render targets, and
 * chooses the first game state. Its closing base.Initialize starts the added components and leads
 * into LoadContent. LoadContent loads textures, fonts, the title video and a random Yeti skin, and
 * reads objects that Initialize created, then finishes with LoadCampaign.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.Threading;
using XMLTypes;
using KiloWatt.Runtime.Support;

namespace SplodeFramework
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>

    // This is what reads and executes the Game's loop
    public partial class DinoSplode : Microsoft.Xna.Framework.Game
    {

        #region Attributes

            #region Constants
                /// <summary>
                /// The two gravity strengths. LOWGRAVITY is a little over half of GRAVITY (0.65 /
                /// 1.2 ≈ 0.54).
                /// </summary>
                public const float GRAVITY = 1.2f;
                public const float LOWGRAVITY = 0.65f;
                public const int SCREEN_WIDTH = 1280;
                public const int SCREEN_HEIGHT = 720;
                /// <summary>
                /// Layout is written for 1280x720, so the world and stage are the screen, and
                /// menu positions and text are scaled by 1.
                /// </summary>
                public const float SCALE_AMOUNT = 1.0f;
                public const float TEXT_SCALE_AMOUNT = 1.0f;
                /// <summary>
                /// World and stage sizes are defined as the screen size, so changing SCREEN_WIDTH
                /// or SCREEN_HEIGHT moves all six values together.
                /// </summary>
                public const int WORLD_WIDTH = SCREEN_WIDTH;
                public const int WORLD_HEIGHT = SCREEN_HEIGHT;
                public const int STAGE_WIDTH = SCREEN_WIDTH;
                public const int STAGE_HEIGHT = SCREEN_HEIGHT;
                public const int TRANSITION_WAIT = 20;
                public const bool TURBO = false;
                /// <summary>
                /// XACT category volume per soundLevel step: soundLevel 5 plays at 1.0.
                /// </summary>
                public const float NORMAL_VOLUME = 0.2f;
                /// <summary>
                /// clearColor is a back-buffer pixel nothing has drawn yet (Draw's clear is
                /// opaque); selectCol is the colour of the level list's buttons.
                /// </summary>
                static readonly Color clearColor = Color.Transparent;
                static readonly Color selectCol = Color.White;
            #endregion

            // Graphics attributes
            #region Graphics
                public GraphicsDeviceManager graphics;
                /// <summary>
                /// Created in Initialize rather than LoadContent, so it already exists when
                /// base.Initialize starts components and content loading.
                /// </summary>
                public SpriteBatch SpriteBatch;

                /// <summary>
                /// Added to Components in Initialize before base.Initialize runs, so the game's
                /// component pass initializes and updates it with the rest.
                /// </summary>
                GamerServicesComponent gamerServices;

                // stuff to control fullscreen
                public Checkpoint lastCheckpoint;
                IAsyncResult KeyboardFinished;

                public Boolean fullscreen;

                // Sprite texture
                Texture2D loader;

                /// <summary>
                /// The block, slope, box and bridge textures below are loaded in LoadContent from
                /// the folder of the current artSet.
                /// </summary>
                public Texture2D block64;
                public Texture2D block128;
                public Texture2D block192;
                public Texture2D block256;

                public Texture2D NEslope64;
                public Texture2D NWslope64;
                public Texture2D SEslope64;
                public Texture2D SWslope64;

                public Texture2D NEslope128;
                public Texture2D NWslope128;
                public Texture2D SEslope128;
                public Texture2D SWslope128;

                public Texture2D NEslope128tall;
                public Texture2D NWslope128tall;

                /// <summary>
                /// sand64 holds the texture loaded from the artSet's "_lava64" asset; grass64 comes
                /// from "_grassWave".
                /// </summary>
                public Texture2D sand64;
                public Texture2D water64;
                public Texture2D grass64;

                public Texture2D bridgeSection;
                public Texture2D stoneBox;
                public Texture2D tallstoneBox;
                public Texture2D longstoneBox;
                public Texture2D arrow;

                public Texture2D shadows;

                Texture2D startButton;

                Texture2D heatBar;
                Texture2D heatLines;
                Texture2D healthBar;
                Texture2D healthLines;
                Texture2D healthCross;
                Texture2D menuBack;
                Texture2D credits1;
                Texture2D credits2;
                public Texture2D logo;
                public Texture2D hLogo;
                public Texture2D splat;
                public Texture2D checkpoint;
                public Texture2D toolEnd;
                public Texture2D background;
                public Texture2D backing;
                public Texture2D editLevelSelect;
                public Texture2D editorMenu;

                public Texture2D help;

                Texture2D heatOverlay;

                // Fonts
                public SpriteFont debugFont;
                public SpriteFont menuFont;
                public SpriteFont selectmenuFont;
                public SpriteFont controllerFont;
            #endregion

            // Sounds and music
            #region Audio
                public Song intro;
                public Song loop;
                public Song menu;
                public Boolean playingIntro;
                /// <summary>
                /// Initialize creates these three from XACT project files. Both banks take the
                /// engine, so the engine must be built first.
                /// </summary>
                public AudioEngine audioEngine;
                public WaveBank waveBank;
                public SoundBank soundBank;
            #endregion

            // World objects
                #region World Objects / Entities
                    // The greater array of living/moving/dynamic objects in the Playing state
                    public Player thePlayer;
                    /// <summary>
                    /// Constructed in Initialize. LoadContent reads its Yeti, so Initialize has to
                    /// run before LoadContent.
                    /// </summary>
                    public Menagerie theMenagerie;
                    public Ground theGround;
                    public Sky theSky;
                    public Light theSun;
                    public Precipitation thePrecipitation;
                    public MiniMap theMinimap;
                    public Item thePickupManager;
                    public ParticleManager theParticleManager;
                    public LevelLoader levelLoader;
                    public ShadowManager shadowManager;
                    public AchievementManager achManager;
                    public GameInterface mainInterface;
                    public List<string> levelNames;

                    public Vector2 worldRef;
                    public float dt;
                #endregion

                    #region Lists
                        // Lists
                        public List<Shadow> shadowList = new List<Shadow>();
                        public List<Light> lightList = new List<Light>();
                        public List<Block> blockList = new List<Block>();
                        public List<CollisionChunk> chunkList = new List<CollisionChunk>();
                        public List<Enemy> enemyList = new List<Enemy>();
                        public List<RigidBody> rigidList = new List<RigidBody>();
                        public List<Ragdoll> ragdollList = new List<Ragdoll>();

                        public List<Checkpoint> checkpointList = new List<Checkpoint>();
                        public List<Microsoft.Xna.Framework.Rectangle> excavatorList1 = new List<Rectangle>();
                        public List<Microsoft.Xna.Framework.Rectangle> excavatorList2 = new List<Rectangle>();
                        public List<CustomArtOverlay> customArtList = new List<CustomArtOverlay>();
                        public List<RigidBlocker> blockerList = new List<RigidBlocker>();

                        public List<Gib> gibList = new List<Gib>();

                        public List<Projectile> projectileList = new List<Projectile>();
                        public List<Projectile> enemyProjectileList = new List<Projectile>();

                        public Dictionary<int, SwitchButton> buttonList = new Dictionary<int,SwitchButton>();
                        public List<Gate> gateList = new List<Gate>();

                        /// <summary>
                        /// Fixed at 10 slots. Initialize fills every slot with a new ArcadePoint,
                        /// so no element is null once Initialize has run.
                        /// </summary>
                        public ArcadePoint[] arcadePoints = new ArcadePoint[10];

                        public List<Breakable> breakableList = new List<Breakable>();

                        public List<DeathBlock> deathBlockList = new List<DeathBlock>();
                        public List<SandBlock> sandBlockList = new List<SandBlock>();
                        public List<WaterBlock> waterBlockList = new List<WaterBlock>();

                        public List<Instruction> instructionList = new List<Instruction>();

                        public List<Projectile> removeList = new List<Projectile>();
                        public List<Enemy> destroyList = new List<Enemy>();
                        List<Gib> gibdestroyList = new List<Gib>();
                        List<Breakable> breakList = new List<Breakable>();
                    #endregion

                    #region Vertices
                        private Vector2 edge = new Vector2(0.0f, 0.0f);
                        private Vector2 axis = new Vector2(0.0f, 0.0f);
                        private Vector2 vert = new Vector2(0.0f, 0.0f);

                        private Vector2 overlapAxis = new Vector2(0.0f, 0.0f);
                    #endregion

            #region Controller
                public KeyboardState prevKey;
                public GamePadState prevPad;
                public MouseState prevMouse;
            #endregion

            #region Transitions
                int globalTransitionTime = 20;
            #endregion

            #region LightMapping
                public Effect blurEffect;
                public Texture2D TransitionTexture;

                public Texture2D screenShot;

                public RenderTarget2D screenshotTarget;

                public RenderTarget2D blurTarget;
                public Texture2D buffer;
                public Texture2D transitionbuffer;
                public int transitionTimer;

                public int prevSelection;


            #endregion

            #region Lighting
                /// <summary>
                /// Both targets are created in Initialize at the back-buffer size with
                /// PreserveContents.
                /// </summary>
                public RenderTarget2D renderTarget;
                public RenderTarget2D lightTarget;
                Texture2D shadowMap;
                public BasicEffect drawEffect;
                /// <summary>
                /// Orthographic projection with the origin at the top left and y pointing down, so
                /// vertex units are screen pixels, like SpriteBatch.
                /// </summary>
                public Matrix proj = Matrix.CreateOrthographicOffCenter(0, SCREEN_WIDTH, SCREEN_HEIGHT, 0, 1, 50);
                /// <summary>
                /// Places the camera at z = 5 looking at the origin with +y up. Geometry at z = 0
                /// is therefore 5 units away, inside proj's near/far range of 1 to 50, and is not
                /// clipped.
                /// </summary>
                public Matrix viewMatrix = Matrix.CreateLookAt(new Vector3(0, 0, 5), new Vector3(0, 0, 0), new Vector3(0, 1, 0));

                /// <summary>
                /// Allocated in Initialize with one entry per screen pixel.
                /// </summary>
                public Color[] shadowData;

                float sunStrength = 23;
                Texture2D softedge;
                Texture2D softedgeFlip;

                public Vector2 groundOrigin1;
                public Vector2 groundEnd1;
                public Vector2 groundOrigin2;
                public Vector2 groundEnd2;
                public RenderTarget2D groundTarget;
            #endregion

            #region Menu
                /// <summary>
                /// Initialize sets gameState to IntroVid when introVid is true, otherwise to
                /// StartScreen. It then copies that value into newGameState, so the two agree on
                /// the first frame.
                /// </summary>
                public GameState gameState;
                public GameState newGameState;
                public GameState prevGameState;

                /// <summary>
                /// Full-screen render target created in Initialize with the same settings as the
                /// other targets.
                /// </summary>
                RenderTarget2D menuTarget;

                List<Button> tempButtons;
                Menu startScreen;
                Menu mainMenu;
                Menu continueMenu;
                Menu optionsMenu;
                Menu editselectMenu;
                Menu betweenLevelMenu;
                MessageBox mBox;
                Menu levelloadMenu;
                public Boolean IsPaused;
            #endregion

            #region Level Editor
                public Microsoft.Xna.Framework.Vector2 mouseEdit;
                public Microsoft.Xna.Framework.Color[,] groundEdit;

                public ToolBox toolBox;

                float max1;
                float min1;
                float min2;
                float max2;

                float minOverlap;

                Vector2 prevWorldRef;

                public Vector2 PlayerStart;


                public String currentEdit;
            #endregion

            #region Slideshow
                #region Slides
                    public Slideshow introSlideshow;

                    public Slideshow currentSlideshow;
                #endregion

            #endregion

            int splodePointsRotator;
            bool rotatorDir;

            public BossBar bossBar;

            public Texture2D achTexture;

            public BasicEffect lightEffect;

            public int vibTimer;

            public int splodePoints;

            public int prevPoints;

            // Game start-up vars
            public bool editChanged = true;
            /// <summary>
            /// Starts as unknown. LoadContent sets it to generic before loading the environment
            /// textures.
            /// </summary>
            public ArtSet artSet = ArtSet.unknown;
            CollisionInfo tempCollisionInfo;
            public int shakeTimer = 0;

            public XMLTypes.Level currentLevel;

            public Microsoft.Xna.Framework.Graphics.Texture2D pixel;

            /// <summary>
            /// Initialize sets this to PlayerIndex.One.
            /// </summary>
            public PlayerIndex controllerIndex;

            bool DemoMode = false;
            public bool trialMode = false;
            bool TestingMode = false;
            bool nameinput = false;
            bool artsetinput = false;
            ArtSet choice = ArtSet.unknown;
            String levelname = "";
            bool keydone = false;
            bool inEditor = false;
        #endregion

        #region movieAttributes
            //movie stuff
            TimeSpan demoTimeout = new TimeSpan(0, 1, 0);
            TimeSpan timepassed = new TimeSpan();
            /// <summary>
            /// titleVideo is loaded in LoadContent from "title_logo", and the player is set not to
            /// loop.
            /// </summary>
            Stubs.Media.Video titleVideo;
            Stubs.Media.VideoPlayer videoPlayer = new Stubs.Media.VideoPlayer();
            /// <summary>
            /// Defaults to true, so Initialize makes IntroVid the first game state.
            /// </summary>
            bool introVid = true;
            public FakeDino fakeDino;
        #endregion
        #region saveGameAttributes

        //SaveData Attribute
        private XMLTypes.SaveGame currentSave = null;

        //Scoring Attributes
        public int killCount = 0;
        public int deathCount = 0;
        private int killDisplay = 0;
        public int fossilDisplay = 0;
        private int deathDisplay = 0;

        //level intro timer
        public int levelIntroTimer = 120;

        //level timer
        public TimeSpan levelTime = new TimeSpan();

        //Saving Stuff
        public Microsoft.Xna.Framework.Storage.StorageDevice device;        
        IAsyncResult result;
        Object stateobj;
        bool GameSaveRequested = false;
        bool saveExists = false;
                float tempCounter;

        //Lower Gravity Switch
        public bool lowGrav = false;

        //survivalTime Counter
        TimeSpan survivalTime = new TimeSpan();
        #endregion

        public int livesThisLevel = 5;

        //Pause menu show lives if autoadding lives is on
        public int livesDisplayTimer = 0;
        public Vector2 levelIntroPosition = new Vector2();

        public bool useVibration = true;

        public int soundLevel = 5;

        //Menu background animation
        public Yeti menuYeti;
        /// <summary>
        /// Set while a level loads or saves; DrawLoading draws the spinner only then.
        /// </summary>
        public volatile bool loading = false;
        ThreadStart threadStart;

        //Level progression goodness
        public Campaign mainCampaign;
        public int campaignPosition;
        public int subProgression;

        //Radial Menu
        public RadialMenu attackMenu;

        //Tally up monies for megadinosplode points...
        public bool sellOut = false;

        public ThreadPoolComponent threadPool;

        #region Constructor
        /// <summary>
        /// Runs before the graphics device exists, so it only sets preferences on the device
        /// manager and the content root. The device-dependent work waits for Initialize and
        /// LoadContent.
        /// </summary>
        public DinoSplode()
        {
            this.graphics = new GraphicsDeviceManager(this);
            // These preferred sizes become the back buffer, and Initialize reuses them to size
            // every full-screen render target and texture.
            this.graphics.PreferredBackBufferWidth = SCREEN_WIDTH;
            this.graphics.PreferredBackBufferHeight = SCREEN_HEIGHT;
            // HiDef for the archetype sheets wider than 2048; the back buffer keeps what was drawn
            // when a render target is set and unset mid-frame.
            this.graphics.GraphicsProfile = GraphicsProfile.HiDef;
            // The handler runs before the device is created or reset, so the PreserveContents
            // setting is applied again after a reset too.
            this.graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = RenderTargetUsage.PreserveContents;
            // Content.Load names below are relative to this folder. The XACT files in Initialize
            // are opened by path, so they include "Content" themselves.
            Content.RootDirectory = "Content";

            if (fullscreen)
            {
               graphics.IsFullScreen = true;
            }

            // Makes the system cursor visible over the game window.
            IsMouseVisible = true;
            
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        override protected void Initialize()
        {
            // loading starts false so that DrawLoading does not yet see a load in progress.
            loading = false;

            // Fills every arcadePoints slot up front, so later code can index any of the 10
            // without a null check.
            for (int i = 0; i < arcadePoints.Length; i++)
            {
                arcadePoints[i] = new ArcadePoint();
            }
            // Builds the shadow pool of 70 Shadow objects, each with four default vertices and a
            // reference to this game.
            for (int i = 0; i < 70; i++)
            {
                shadowList.Add(new Shadow(new VertexPositionColor(), new VertexPositionColor(), new VertexPositionColor(), new VertexPositionColor(), this));
            }

            //add xbox live components
            achManager = new AchievementManager(this);
            // AchievementManager is created first, then the gamer services component, which is
            // registered in Components before base.Initialize.
            gamerServices = new GamerServicesComponent(this);
            Components.Add(gamerServices);
            SpriteBatch = new SpriteBatch(GraphicsDevice);

            //addsounds and music
            audioEngine = new AudioEngine("Content//Sound//dinoSound.xgs");
            // Both banks attach to audioEngine, which the line above creates. Their file names
            // must match those in the XACT project.
            waveBank = new WaveBank(audioEngine, "Content//Sound//Wave Bank.xwb");
            soundBank = new SoundBank(audioEngine, "Content//Sound//Sound Bank.xsb");
             
            // These managers take the game instance. They are built here so they exist before
            // LoadContent, which calls into theMenagerie.
            thePickupManager = new Item(this);
            theParticleManager = new ParticleManager(this);
            theGround = new Ground(this);
            theSky = new Sky(this);
            theMenagerie = new Menagerie(this);

            //basic stuff for arbitrary drawing
            lightEffect = new BasicEffect(GraphicsDevice);
            // Vertex colours on and lighting off, with the shared proj and viewMatrix. A vertex's
            // colour is drawn as given at its pixel position.
            lightEffect.VertexColorEnabled = true;
            lightEffect.LightingEnabled = false;
            lightEffect.Alpha = 1.0f;
            lightEffect.World = Matrix.Identity;
            lightEffect.Projection = this.proj;
            lightEffect.View = this.viewMatrix;

            // The menu song starts during Initialize, so music plays during the intro video and
            // start screen.
            menu = Content.Load<Song>("Music/Menu");

            MediaPlayer.Play(menu);
            MediaPlayer.IsRepeating = true;

            //make lighting rendertarget and data
            lightTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            renderTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);            
            // Screen-sized texture that matches shadowData's length, so one SetData call can fill
            // it.
            shadowMap = new Texture2D(GraphicsDevice, SCREEN_WIDTH, SCREEN_HEIGHT);

            // Holds one Color per screen pixel: 1280 * 720 = 921,600 entries, matching shadowMap
            // and the back buffer, so a whole snapshot can be copied into a texture in one call.
            shadowData = new Color[SCREEN_WIDTH * SCREEN_HEIGHT]; //creat empty color data

            //basic stuff for arbitrary drawing
            drawEffect = new BasicEffect(GraphicsDevice);
            // Set up like lightEffect but with texturing explicitly off, so it draws untextured
            // coloured geometry in pixel coordinates.
            drawEffect.TextureEnabled = false;
            drawEffect.VertexColorEnabled = true;
            drawEffect.LightingEnabled = false;
            drawEffect.Alpha = 1.0f;
            drawEffect.World = Matrix.Identity;
            drawEffect.Projection = this.proj;
            drawEffect.View = this.viewMatrix;

            //set drawing

            //both effects are interchangeable. If I use a matrix effect then I can get rid of many
            //calculations
            drawEffect.World = Matrix.Identity;


            //create screenshot texture and target
            screenshotTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);
            // blurTarget has the same size and settings as screenshotTarget.
            blurTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

            // Plain textures, not render targets, sized to the back buffer. They can only receive
            // pixel data.
            screenShot = new Texture2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color);


            //buffer for transitions
            buffer = new Texture2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color);
            // transitionbuffer and groundTarget have the same back-buffer size as buffer.
            transitionbuffer = new Texture2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color);
            groundTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);


            

            // introVid is true by default, so a fresh start goes to IntroVid.
            if (introVid)
                gameState = GameState.IntroVid;
            else
                gameState = GameState.StartScreen;

            // Keeps newGameState equal to gameState at start-up.
            newGameState = gameState;
            menuTarget = new RenderTarget2D(GraphicsDevice, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

            tempButtons = new List<Button>();

            // Created after the 70-item shadowList pool is filled and after the effects are
            // configured.
            shadowManager = new ShadowManager(this);
            

            // A 1x1 white texture. SpriteBatch can stretch and tint it to fill any rectangle with
            // one colour.
            pixel = new Microsoft.Xna.Framework.Graphics.Texture2D(this.GraphicsDevice, 1, 1);
            Color[] pixelColor = { Color.White };
            pixel.SetData(pixelColor);

            // Input is read from controller one until something changes this field.
            controllerIndex = PlayerIndex.One;

            MediaPlayer.IsRepeating = true;

            MediaPlayer.Volume = .5f; // set it at 50% to begin with

            // Gives lastCheckpoint a Start checkpoint at the origin, so it is non-null before any
            // level sets a real one.
            lastCheckpoint = new Checkpoint(CheckpointType.Start, Vector2.Zero, this);
            // Turns off the simulated trial, so Guide.IsTrialMode reports the real licence state.
            Guide.SimulateTrialMode = false;//SEEMS TO FIX TRIAL MODE PROBLEM

            // In XNA this initializes the registered components, including gamerServices, and then
            // calls LoadContent. Everything above must therefore be ready before it runs.
            base.Initialize();
        }
        #endregion

        #region Load Content
        // Usually LoadContent and LoadGraphicsContent would be grouped together, but graphicsDevice is not yet available when initializing audio.

        // Everything graphics engine related must wait until the graphicsDevice is loaded; otherwise we pass in a null reference and crash
        // Why graphics context is loaded seperately: https://forums.xna.com/forums/p/21388/129580.aspx

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // The FakeDino is created with zero horizontal speed.
            fakeDino = new FakeDino(this);
            fakeDino.xSpeed = 0;
            mainInterface = new GameInterface(this);

            // The four attacks fill the radial menu in the order of this array.
            ProjectileAttack[] topMenuAttacks = { new FireBall(this), new IceBreath(this), new AcidStream(this), new Lightning(this) };
            attackMenu = new RadialMenu(topMenuAttacks, this);

            achTexture = new Texture2D(GraphicsDevice, 384, 96);
            achTexture = null;

            // Loaded before the loading animation and menu backdrop. The video player was already
            // set not to loop in its field declaration.
            titleVideo = Content.Load<Stubs.Media.Video>("title_logo");
            videoPlayer.IsLooped = false;

            loader = Content.Load<Texture2D>("loadingAnim");
            menuBack = Content.Load<Texture2D>("menuBack");

            {
                // artSet is assigned generic just above, so the unknown check that follows passes
                // here.
                artSet = ArtSet.generic;

                // Asset names follow "Environment/{set}/{set}_{name}". For generic, block64
                // resolves to "Environment/generic/generic_block64".
                if (artSet != ArtSet.unknown)
                {
                    //load world graphics for generic artSet
                    grass64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_grassWave");
                    // If any asset name here is missing from the content project, Content.Load
                    // throws and LoadContent stops at that line.
                    sand64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_lava64");
                    water64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_water64");

                    block64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_block64");
                    block128 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_block128");
                    block192 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_block192");
                    block256 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_block256");

                    NEslope64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_NEslope64");
                    NWslope64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_NWslope64");
                    SEslope64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_SEslope64");
                    SWslope64 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_SWslope64");

                    NEslope128 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_NEslope128");
                    NWslope128 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_NWslope128");
                    SEslope128 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_SEslope128");
                    SWslope128 = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_SWslope128");

                    NEslope128tall = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_NEslope128tall");
                    NWslope128tall = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_NWslope128tall");

                    stoneBox = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_stoneBox");
                    tallstoneBox = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_tallstoneBox");
                    longstoneBox = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_longstoneBox");

                    bridgeSection = Content.Load<Texture2D>("Environment/" + artSet.ToString() + "/" + artSet.ToString() + "_section");
                }
            }

            // Level editor art: the level-select backdrop and the editor menu.
            editLevelSelect = Content.Load<Texture2D>("editLevelSelect");
            editorMenu = Content.Load<Texture2D>("editorMenu");

            help = Content.Load<Texture2D>("help");

            arrow = Content.Load<Texture2D>("Tools/arrow");
            
            startButton = Content.Load<Texture2D>("xboxControllerStart");

            // sellOut is false by default, so the DS logo pair loads unless the flag is set before
            // LoadContent runs.
            if (sellOut) //if sellOut is true you get the alternate logo
                logo = Content.Load<Texture2D>("Spice_logo");
            else
                logo = Content.Load<
                    Texture2D>("DS_logo");
            // The sideways logo follows the same sellOut choice as the main logo above.
            if (sellOut)
                hLogo = Content.Load<Texture2D>("Spice_sideways_logo_s");
            else
                hLogo = Content.Load<Texture2D>("DS_sideways_logo_s");

            splat = Content.Load<Texture2D>("splat");

            // The blur effect is loaded here, and the screen-sized targets it can draw into were
            // created in Initialize.
            blurEffect = Content.Load<Effect>("GaussianBlur");
            checkpoint = Content.Load<Texture2D>("Tools/checkpoint");
            toolEnd = Content.Load<Texture2D>("Tools/toolEnd");
            background = Content.Load<Texture2D>("slideback");
            backing = Content.Load<Texture2D>("instructionBack");

            heatOverlay = Content.Load<Texture2D>("heatOverlay");

            // Screen-sized texture created empty. Its contents are set elsewhere.
            TransitionTexture = new Texture2D(GraphicsDevice, SCREEN_WIDTH, SCREEN_HEIGHT);

            // Four fonts: debug text, menu, selected menu items and controller button glyphs.
            debugFont = Content.Load<SpriteFont>("DebugFont");
            menuFont = Content.Load<SpriteFont>("MenuFont");
            selectmenuFont = Content.Load<SpriteFont>("MenuSelectFont");
            controllerFont = Content.Load<SpriteFont>("xboxControllerSpriteFont");
            credits1 = Content.Load<Texture2D>("credits01");
            credits2 = Content.Load<Texture2D>("credits02");

            //Load Yeti!
            int ind = random.Next(1, 5);
            // random.Next(1, 5) returns 1 to 4 because the upper bound is exclusive. Each of the
            // four texture prefixes has an equal chance, and default covers only values outside
            // that range.
            switch(ind)
            {
                case 1:
                    theMenagerie.Yeti.LoadTextures("mou");
                    break;
                case 2:
                    theMenagerie.Yeti.LoadTextures("arc");
                    break;
                case 3:
                    theMenagerie.Yeti.LoadTextures("lab");
                    break;
                case 4:
                    theMenagerie.Yeti.LoadTextures("jun");
                    break;
                default:
                    theMenagerie.Yeti.LoadTextures("mou");
                    break;
            } 

            // Runs after every texture, font and the Yeti skin above has loaded, just before
            // base.LoadContent.
            LoadCampaign();
            base.LoadContent();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }
        #endregion
    }
}
