/*
 * Runs the level editor's tool strip. It holds panels of placement tools that the mouse wheel,
 * right stick, Space and the shoulder buttons choose between, and it turns clicks on the edit grid
 * into objects in the game's lists. The constructor builds five panels, and each tool carries a
 * name, icon, layer character and colour. Each frame GetInput reads the current panel and
 * selection: a new left or A press adds an object at game.mouseEdit * 64, and a right click or new
 * X press removes what lies in that cell. Draw renders the strip, a preview of a pending
 * button-to-gate link, the bridge being dragged out, and a bar showing how near the selected kind
 * of object is to its count cap. Both methods share state with the game object (its lists,
 * previous input states and grid cursor) and with the pending bridge and button kept here, so
 * building a bridge or linking a gate spans several GetInput calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using XMLTypes;
using System.Xml.Serialization;

namespace SplodeFramework
{
    public class ToolBox
    {
        /// <summary>
        /// Count caps checked before adding objects, and also read by Draw's limit bar. Button-gate
        /// pairs are counted by buttons, and sand and water share one cap between them.
        /// </summary>
        private int blocksLimit=1500;
        private int enemyLimit=18;
        private int buttonGateLimit=10;
        private int rigidBlockLimit=10;
        private int watersandLimit=100;
        /// <summary>
        /// Vines and bridges both go into game.ragdollList, so these two caps are always used
        /// summed: 20 + 10 = 30 ragdolls in total.
        /// </summary>
        private int vineLimit=20;
        private int bridgeLimit=10;
        private int breakableLimit = 40;

        Rectangle box;

        public Rectangle Box
        {
            get { return box; }
            set { box = value; }
        }

        Vector2 position;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Panels are kept in the order the constructor builds them, and Panel indexes the one
        /// shown. Each panel keeps its own Selection, so switching back to a panel returns to the
        /// tool last picked there.
        /// </summary>
        public List<ToolPanel> Panels;
        public int Panel;
        /// <summary>
        /// Set to the first tool of panel 0 in the constructor; GetInput and Draw read
        /// Panels[Panel].tools[Selection] directly instead.
        /// </summary>
        public Tool currentTool;
        public int Pages;
        /// <summary>
        /// The bridge being dragged out while buildingBridge is true. Otherwise it is a placeholder
        /// with both ends at the origin, which Draw still draws every frame.
        /// </summary>
        RopeBridge tempBridge;
        /// <summary>
        /// Holds the cursor position from the last Button click. A later Vertical or Horizontal
        /// click pairs a new button at that position with a gate at the cursor.
        /// </summary>
        public ButtonGateInfo tempButtonGate;
        public int selectedArt;
        /// <summary>
        /// True between the first and second Bridge click; while it is set, GetInput ignores all
        /// panel and tool changes.
        /// </summary>
        bool buildingBridge;

        /// <summary>
        /// Fill and frame images for the limit bar, both drawn at (920, 60).
        /// </summary>
        Texture2D limitBar;
        Texture2D limitFrame;
        bool hardLimits;

        public DinoSplode game;

        /// <summary>
        /// Every icon is loaded through game.Content, so the game's content manager must be ready
        /// before this runs. It builds five panels holding eight, eight, eight, eight and seven
        /// tools, and the sixth Tool argument matches the index of the panel each tool goes into.
        /// </summary>
        public ToolBox(Vector2 pos, Rectangle box, int numPages, DinoSplode game)
        {
            position = pos;
            this.box = box;
            this.game = game;
            // A placeholder bridge lets GetInput and Draw use tempBridge before any bridge has
            // been started.
            tempBridge = new RopeBridge(Vector2.Zero, Vector2.Zero,
                             0, false, 0, game);
            limitBar = game.Content.Load<Texture2D>("Tools/limitBar");
            limitFrame = game.Content.Load<Texture2D>("Tools/limitFrame");
            Panels = new List<ToolPanel>();
            ToolPanel p = new ToolPanel();
            // The character argument routes clicks: 'b' blocks, 'g' ground painting, 'a' the actor
            // and object case, 'x' buttons and gates, 'v' sand and water, 'o' bridges and 'd'
            // death blocks. Names must match the strings compared in GetInput and Draw exactly,
            // because placement and the limit bar both select by name.
            p.tools.Add(new Tool("64x64", game.Content.Load<Texture2D>("Environment/generic/generic_block64"),
                                'b', Color.Red, 0, 0, Vector2.Zero, 1));
            p.tools.Add(new Tool("128x64", game.Content.Load<Texture2D>("Environment/generic/generic_block128"),
                                'b', Color.Lime, 1, 0, Vector2.Zero, 1));
            p.tools.Add(new Tool("192x64", game.Content.Load<Texture2D>("Environment/generic/generic_block192"),
                                'b', Color.Blue, 2, 0, Vector2.Zero, 1));
            p.tools.Add(new Tool("256x64", game.Content.Load<Texture2D>("Environment/generic/generic_block256"),
                                'b', Color.Yellow, 3, 0, Vector2.Zero,1));
            p.tools.Add(new Tool("SW", game.Content.Load<Texture2D>("Environment/generic/generic_SWslope64"),
                                'b', new Color(255, 128, 128), 4, 0, Vector2.Zero, 1));
            p.tools.Add(new Tool("SE", game.Content.Load<Texture2D>("Environment/generic/generic_SEslope64"),
                                'b', new Color(128, 128, 0), 5, 0, Vector2.Zero, 1));
            p.tools.Add(new Tool("NW", game.Content.Load<Texture2D>("Environment/generic/generic_NWslope64"),
                                'b', new Color(128, 0, 128), 6, 0, Vector2.Zero, 1));
            p.tools.Add(new Tool("NE", game.Content.Load<Texture2D>("Environment/generic/generic_NEslope64"),
                                'b', new Color(255, 128, 0), 7, 0, Vector2.Zero, 1));
            Panels.Add(p);
            p = new ToolPanel();
            p.tools.Add(new Tool("SW128", game.Content.Load<Texture2D>("Environment/generic/generic_SWslope128"),
                                'b', new Color(12, 12, 12), 128, 1, Vector2.Zero, 1));
            p.tools.Add(new Tool("SE128", game.Content.Load<Texture2D>("Environment/generic/generic_SEslope128"),
                                'b', new Color(16, 16, 16), 128, 1, Vector2.Zero, 1));
            p.tools.Add(new Tool("NW128", game.Content.Load<Texture2D>("Environment/generic/generic_NWslope128"),
                                'b', new Color(8, 8, 8), 128, 1, Vector2.Zero, 1));
            p.tools.Add(new Tool("NE128", game.Content.Load<Texture2D>("Environment/generic/generic_NEslope128"),
                                'b', new Color(4, 4, 4), 128, 1, Vector2.Zero, 1));
            p.tools.Add(new Tool("NW128tall", game.Content.Load<Texture2D>("Environment/generic/generic_NWslope128tall"),
                                'b', new Color(20, 20, 20), 128, 1, new Vector2(50, 0), 1));
            p.tools.Add(new Tool("NE128tall", game.Content.Load<Texture2D>("Environment/generic/generic_NEslope128tall"),
                                'b', new Color(24, 24, 24), 128, 1, new Vector2(50, 0), 1));
            // For these 'g' tools the colour is the value written into game.groundEdit when
            // painting, so the two must stay distinct.
            p.tools.Add(new Tool("Primary", game.Content.Load<Texture2D>("Tools/tool1"),
                                'g', Color.Gray, 96, 1, Vector2.Zero, 1));
            p.tools.Add(new Tool("Secondary", game.Content.Load<Texture2D>("Tools/tool2"),
                                'g', Color.Black, 96, 1, Vector2.Zero, 1));
            Panels.Add(p);
            p = new ToolPanel();
            p.tools.Add(new Tool("Caveman", game.Content.Load<Texture2D>("Tools/cavemanTool"),
                                'a', Color.Red, 64, 2, Vector2.Zero, 1));
            p.tools.Add(new Tool("Ranged", game.Content.Load<Texture2D>("Tools/rangedTool"),
                                'a', Color.AntiqueWhite, 64, 2, Vector2.Zero, 1));
            p.tools.Add(new Tool("Skull", game.Content.Load<Texture2D>("Tools/stTool"),
                                'a', new Color(0,1,4), 64, 2, Vector2.Zero, 1));
            p.tools.Add(new Tool("Yeti", game.Content.Load<Texture2D>("Tools/yetiTool"),
                                'a', Color.Honeydew, 64, 2, Vector2.Zero, 1));
            p.tools.Add(new Tool("Bugs", game.Content.Load<Texture2D>("Tools/slowTool"),
                                'a', Color.LightSalmon, 64, 2, Vector2.Zero, 1));
            p.tools.Add(new Tool("Swarm", game.Content.Load<Texture2D>("Tools/attackTool"),
                                'a', Color.LawnGreen, 64, 2, Vector2.Zero, 1));
            p.tools.Add(new Tool("FireGuy", game.Content.Load<Texture2D>("Tools/fieryTool"),
                                'a', Color.PaleTurquoise, 64, 2, Vector2.Zero, 1));
            p.tools.Add(new Tool("Mutant", game.Content.Load<Texture2D>("Tools/mutantTool"),
                                'a', Color.RosyBrown, 64, 2, Vector2.Zero, 1));
            Panels.Add(p);
            p = new ToolPanel();
            // Button, Vertical and Horizontal are handled by name before the layer switch; the
            // layer switch in GetInput has no placement case for 'x'.
            p.tools.Add(new Tool("Button", game.Content.Load<Texture2D>("button"),
                                'x', Color.Moccasin, 72, 3, Vector2.Zero, 1));
            p.tools.Add(new Tool("Vertical", game.Content.Load<Texture2D>("gate"),
                                'x', Color.NavajoWhite, 72, 3, Vector2.Zero, 1));
            p.tools.Add(new Tool("Horizontal", game.Content.Load<Texture2D>("Tools/horGateTool"),
                                'x', Color.NavajoWhite, 72, 3, Vector2.Zero, 1));
            // The boxes use 'a', so they reach the second name switch inside the 'a' case and not
            // the enemy switch.
            p.tools.Add(new Tool("Box", game.Content.Load<Texture2D>("Environment/generic/generic_stoneBox"),
                                'a', Color.BlueViolet, 72, 3, Vector2.Zero, 1));
            p.tools.Add(new Tool("Tall Box", game.Content.Load<Texture2D>("Environment/generic/generic_tallstoneBox"),
                                'a', Color.Cornsilk, 72, 3, new Vector2(32, 0), .5f));
            p.tools.Add(new Tool("Long Box", game.Content.Load<Texture2D>("Environment/generic/generic_longstoneBox"),
                                'a', Color.DodgerBlue, 144, 3, new Vector2(32, 16), .5f));
            // Sand and Water share watersandLimit and are removed together by the 'v' right-click
            // case.
            p.tools.Add(new Tool("Sand", game.Content.Load<Texture2D>("Tools/lavaTool"),
                                'v', new Color(255,192,0), 64, 3, Vector2.Zero, 1));
            p.tools.Add(new Tool("Water", game.Content.Load<Texture2D>("Tools/waterTool"),
                                'v', new Color(0,111,0), 64, 3, Vector2.Zero, 1));
            Panels.Add(p);
            p = new ToolPanel();
            // Start, Midpoint and End also use 'a' and are added without any count check.
            p.tools.Add(new Tool("Start", game.Content.Load<Texture2D>("Tools/toolPlay"),
                                'a', Color.Thistle, 64, 4, Vector2.Zero, 1));
            p.tools.Add(new Tool("Midpoint", game.Content.Load<Texture2D>("Tools/checkpoint"),
                                'a', Color.DarkOrchid, 64, 4, Vector2.Zero, 1));
            p.tools.Add(new Tool("End", game.Content.Load<Texture2D>("Tools/toolEnd"),
                                'a', Color.DarkSalmon, 64, 4, Vector2.Zero, 1));
            p.tools.Add(new Tool("Vine", game.Content.Load<Texture2D>("vine"),
                                'a', new Color(0, 128, 0), 64, 4, new Vector2(28, 0), 1));
            // The Bridge tool's 'o' layer makes placement take two clicks: the first click sets
            // the anchor and the second click commits the bridge.
            p.tools.Add(new Tool("Bridge", game.Content.Load<Texture2D>("Tools/bridge1"),
                                'o', Color.BurlyWood, 96, 4, Vector2.Zero, 1));
            p.tools.Add(new Tool("Death", game.Content.Load<Texture2D>("Tools/DeathBlock"),
                                'd',new Color(1, 2, 3), 64, 4, Vector2.Zero, 1));
            p.tools.Add(new Tool("Breakable", game.Content.Load<Texture2D>("breakableSimple"),
                                'a', new Color(5, 2, 5), 64, 4, Vector2.Zero, 1));
            Panels.Add(p);

            // The editor starts on the first panel with its first tool.
            Panel = 0;
            currentTool = Panels[Panel].tools[0];
        }


        /// <summary>
        /// Handles one frame of editor input in three stages. Tool and panel selection comes first
        /// and is skipped mid-bridge, then the dragged bridge is updated, then objects are placed
        /// or removed. New presses are found by comparing current states with game.prevMouse,
        /// game.prevPad and game.prevKey, which this method reads but does not update.
        /// </summary>
        public void GetInput()
        {
            List<int> check = new List<int>();
            if (!buildingBridge)
            {
                MouseState mouse = Mouse.GetState();
                // Any upward wheel change moves the selection one step, however far the wheel
                // turned. The right stick counts only when it leaves the exact centre, so holding
                // it over moves the selection once.
                if ((mouse.ScrollWheelValue > game.prevMouse.ScrollWheelValue) ||
                    (Microsoft.Xna.Framework.Input.GamePad.GetState(game.controllerIndex).ThumbSticks.Right.X > 0 &&
                     game.prevPad.ThumbSticks.Right.X == 0))
                {
                    Panels[Panel].Selection++;
                }
                
                MouseState mouse2 = Mouse.GetState();
                if ((mouse2.ScrollWheelValue < game.prevMouse.ScrollWheelValue) ||
                    (Microsoft.Xna.Framework.Input.GamePad.GetState(game.controllerIndex).ThumbSticks.Right.X < 0 &&
                     game.prevPad.ThumbSticks.Right.X == 0))
                {
                    Panels[Panel].Selection--;
                }

                // Wraps the selection at both ends: stepping back from 0 on an eight-tool panel
                // gives 7, and stepping past 7 gives 0.
                if (Panels[Panel].Selection < 0)
                { Panels[Panel].Selection = Panels[Panel].tools.Count - 1; }

                if (Panels[Panel].Selection > Panels[Panel].tools.Count - 1)
                { Panels[Panel].Selection = 0; }

                // && binds tighter than ||, so this is a new Space press or a new right-shoulder
                // press. Space only moves forward and the left shoulder steps back; both wrap, so
                // forward from the fifth panel (index 4) goes to 0.
                if (Keyboard.GetState().IsKeyDown(Keys.Space) && game.prevKey.IsKeyUp(Keys.Space) ||
                    GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.RightShoulder) && 
                    game.prevPad.IsButtonUp(Buttons.RightShoulder))
                {
                    Panel++;
                    if (Panel >= Panels.Count)
                    {
                        Panel = 0;
                    }
                }
                else if (GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.LeftShoulder) &&
                    game.prevPad.IsButtonUp(Buttons.LeftShoulder))
                {
                    Panel--;
                    if (Panel < 0)
                    {
                        Panel = Panels.Count - 1;
                    }
                }
            }

            // The preview is rebuilt each frame from its first anchor to the cursor's world
            // position. Past 1280 pixels it is rebuilt between its existing ends instead, so the
            // span stops growing; for example, with the anchor at (0, 0) and the cursor on cell
            // (25, 0), the distance is 1600 and the previous end is kept.
            if (buildingBridge)
            {
                Vector2 t = tempBridge.massArray[0].Position;
                Vector2 b = tempBridge.massArray.Last().Position;
                if (Vector2.Distance(t, game.mouseEdit * 64f) > 1280)
                {
                    tempBridge = new RopeBridge(t, b, .5f, true, 25, game);
                }
                else
                {
                    tempBridge = new RopeBridge(t, (game.mouseEdit * 64),
                                 .5f, true, 25, game);
                }

                {
                    // Runs one update of the rebuilt bridge before Draw shows it.
                    tempBridge.Update();
                }
            }

            // Left mouse or A held. Placement below runs only on the first frame of a press (both
            // previous states up), while ground painting further down runs on every frame the
            // button is held.
            if (Mouse.GetState().LeftButton == ButtonState.Pressed ||
                GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.A))
            {
                if ((game.prevMouse.LeftButton == ButtonState.Released &&
                    game.prevPad.IsButtonUp(Buttons.A)))
                {
                    // A Button click only stores the cursor's world position in tempButtonGate;
                    // nothing is added until a Vertical or Horizontal click follows.
                    if (Panels[Panel].tools[Panels[Panel].Selection].Name == "Button")
                    {
                        tempButtonGate = new ButtonGateInfo(game.mouseEdit * 64,
                                                    Vector2.Zero,
                                                    Vector2.Zero, false);
                    }
                    else if (Panels[Panel].tools[Panels[Panel].Selection].Name == "Vertical")
                    {
                        // The new button's key is the lowest one not in use, and the gate gets the
                        // same index to link the two. Example: with buttons 0 to 2 present, the
                        // pair gets key 3; with 0 and 2, it gets key 1.
                        int i = Enumerable.Range(0, game.buttonList.Count + 1).First(k => !game.buttonList.ContainsKey(k));
                        // The key is chosen before this check, but nothing is added once ten
                        // buttons exist.
                        if (game.buttonList.Count < buttonGateLimit)
                        {
                            // The button goes at the stored position and the gate at the cursor.
                            // Its second point is 64 pixels above, and the shared key i links the
                            // two.
                            game.buttonList.Add(i, new SwitchButton(tempButtonGate.buttonPos, 0, true, i, game));
                            game.gateList.Add(new Gate(game.mouseEdit * 64, game.mouseEdit * 64 + new Vector2(0, -64),
                                               0, i, game));
                        }
                    }
                    else if (Panels[Panel].tools[Panels[Panel].Selection].Name == "Horizontal")
                    {
                        int i = Enumerable.Range(0, game.buttonList.Count + 1).First(k => !game.buttonList.ContainsKey(k));
                        if (game.buttonList.Count < buttonGateLimit)
                        {
                            game.buttonList.Add(i, new SwitchButton(tempButtonGate.buttonPos, 0, true, i, game));
                            // Same as the vertical gate, but the second point is 64 pixels to the
                            // left and the gate is rotated by 90 degrees.
                            game.gateList.Add(new Gate(game.mouseEdit * 64, game.mouseEdit * 64 + new Vector2(-64, 0),
                                               MathHelper.ToRadians(90), i, game));
                        }
                    }
                    else if (Panels[Panel].tools[Panels[Panel].Selection].Name == "Death")
                    {
                        // Death blocks are added without any count check.
                        game.deathBlockList.Add(new DeathBlock(game, game.mouseEdit * 64));
                    }
                    else if (Panels[Panel].tools[Panels[Panel].Selection].Name == "Sand")
                    {
                        // The cap covers sand and water combined, so 60 sand blocks leave room for
                        // 40 water blocks.
                        if (game.sandBlockList.Count + game.waterBlockList.Count < watersandLimit)
                        { game.sandBlockList.Add(new SandBlock(game, game.mouseEdit * 64, false)); }
                    }
                    else if (Panels[Panel].tools[Panels[Panel].Selection].Name == "Water")
                    {
                        if (game.sandBlockList.Count + game.waterBlockList.Count < watersandLimit)
                        { game.waterBlockList.Add(new WaterBlock(game, game.mouseEdit * 64, false)); }
                    }

                    // The second dispatch is by layer character. Tools already handled by name
                    // above have 'x', 'v' or 'd' and match no case here.
                    switch (Panels[Panel].tools[Panels[Panel].Selection].LayerUse)
                    {
                        case 'b':
                            {
                                // Each block goes at the cursor cell times 64; for example, cell
                                // (3, 2) gives (192, 128). The cap is checked before the name
                                // switch, so an unmatched name adds nothing.
                                if (game.blockList.Count < blocksLimit)
                                {
                                    switch (Panels[Panel].tools[Panels[Panel].Selection].Name)
                                    {
                                        case "64x64":
                                            game.blockList.Add(new Block64(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "128x64":
                                            game.blockList.Add(new Block128(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "192x64":
                                            game.blockList.Add(new Block192(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "256x64":
                                            game.blockList.Add(new Block256(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "SW":
                                            game.blockList.Add(new BlockSW64(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "NW":
                                            game.blockList.Add(new BlockNW64(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "SE":
                                            game.blockList.Add(new BlockSE64(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "NE":
                                            game.blockList.Add(new BlockNE64(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "NE128":
                                            game.blockList.Add(new BlockNE128(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "SE128":
                                            game.blockList.Add(new BlockSE128(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "SW128":
                                            game.blockList.Add(new BlockSW128(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "NW128":
                                            game.blockList.Add(new BlockNW128(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "NW128tall":
                                            game.blockList.Add(new BlockNW128tall(game, game.mouseEdit * 64, true, true));
                                            break;
                                        case "NE128tall":
                                            game.blockList.Add(new BlockNE128tall(game, game.mouseEdit * 64, true, true));
                                            break;
                                    }
                                }
                                break;
                            }
                        // Two independent switches run here. The enemy switch is gated by
                        // enemyLimit, but the second switch (checkpoints, vines, breakables and
                        // boxes) runs even when enemies are at their cap and applies its own caps.
                        case 'a':
                            {
                                if (game.enemyList.Count < enemyLimit)
                                {
                                    switch (Panels[Panel].tools[Panels[Panel].Selection].Name)
                                    {
                                        case "Caveman":
                                            // Each enemy starts Stationary and is given the
                                            // EnemyType matching its class.
                                            game.enemyList.Add(new Caveman(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game,Enemy.EnemyType.Caveman));
                                            break;
                                        case "Ranged":
                                            game.enemyList.Add(new RangedCaveman(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game,Enemy.EnemyType.RangedCaveman));
                                            break;
                                        case "Skull":
                                            game.enemyList.Add(new SkullTeam(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game,Enemy.EnemyType.SkullTeam));
                                            break;
                                        case "Yeti":
                                            game.enemyList.Add(new Yeti(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game,Enemy.EnemyType.Yeti));
                                            break;
                                        case "Bugs":
                                            game.enemyList.Add(new SlowSwarm(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game,Enemy.EnemyType.SlowSwarm));
                                            break;
                                        case "Swarm":
                                            game.enemyList.Add(new AttackSwarm(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game, Enemy.EnemyType.AttackSwarm));
                                            break;
                                        case "FireGuy":
                                            game.enemyList.Add(new FieryCaveman(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game,Enemy.EnemyType.FieryCaveman));
                                            break;
                                        case "Mutant":
                                            game.enemyList.Add(new Mutant(game.mouseEdit * 64, CurrentCycle.Stationary, new Random(), game, Enemy.EnemyType.Mutant));
                                            break;
                                    }
                                }
                                switch (Panels[Panel].tools[Panels[Panel].Selection].Name)
                                {
                                    case "Start":
                                        // Checkpoints have no cap, so several Start points can be
                                        // added.
                                        game.checkpointList.Add(new Checkpoint(CheckpointType.Start, game.mouseEdit * 64, game));
                                        break;
                                    case "Midpoint":
                                        game.checkpointList.Add(new Checkpoint(CheckpointType.Midpoint,game.mouseEdit * 64, game));
                                        break;
                                    case "End":
                                        game.checkpointList.Add(new Checkpoint(CheckpointType.End, game.mouseEdit * 64, game));
                                        break;
                                    case "Vine":
                                        // Vines are counted against the shared ragdoll cap of 30,
                                        // together with bridges.
                                        if (game.ragdollList.Count < bridgeLimit + vineLimit)
                                        {
                                            game.ragdollList.Add(new Vine(7, 32, game.mouseEdit * 64, .8f, true, 10, game));
                                        }
                                        break;
                                    case "Breakable":
                                        if (game.breakableList.Count < breakableLimit)
                                        {
                                            game.breakableList.Add(new Breakable(BreakableType.Simple, 
                                                                            game.mouseEdit * 64, game));
                                        }
                                        break;
                                    case "Box":
                                        if (game.rigidList.Count < rigidBlockLimit)
                                        {
                                            // Boxes are offset into the cell, so a box placed on
                                            // cell (2, 1) gets (128, 64) + (32, 32) = (160, 96).
                                            // Removal searches for this same offset using each
                                            // box's width and height.
                                            game.rigidList.Add(new StoneBox(game.mouseEdit * 64 + new Vector2(32), game));
                                        }
                                        break;
                                    case "Tall Box":
                                        if (game.rigidList.Count < rigidBlockLimit)
                                        {
                                            // The tall box is offset by (32, 64) and the long box
                                            // by (64, 32); these offsets must stay in step with
                                            // the half-size offset used on removal.
                                            game.rigidList.Add(new TallStoneBox(game.mouseEdit * 64 + new Vector2(32, 64),
                                                                game));
                                        }
                                        break;
                                    case "Long Box":
                                        if (game.rigidList.Count < rigidBlockLimit)
                                        {
                                            game.rigidList.Add(new LongStoneBox(game.mouseEdit * 64 + new Vector2(64, 32),
                                                                game));
                                        }
                                        break;
                                }
                                break;
                            }
                        case 'l':
                            {
                                // Adds a light tinted with the selected tool's colour.
                                game.lightList.Add(new Light(game.mouseEdit * 64, true,333, Panels[Panel].tools[Panels[Panel].Selection].color,
                                                game,game.lightEffect));
                                break;
                            }
                        case 'o':
                            {
                                // The first click anchors a fresh bridge at the cursor, and the
                                // preview code above then drags its far end each frame.
                                if (!buildingBridge)
                                {
                                    buildingBridge = true;
                                    tempBridge = new RopeBridge(game.mouseEdit * 64, Vector2.Zero,
                                                 0, false, 0, game);
                                }
                                else
                                {
                                    // The second click commits the preview object itself when
                                    // there is room, so a new placeholder is created next instead
                                    // of reusing it.
                                    if (game.ragdollList.Count < bridgeLimit + vineLimit)
                                    {
                                        game.ragdollList.Add(tempBridge);
                                    }
                                    buildingBridge = false;
                                    tempBridge = new RopeBridge(Vector2.Zero, Vector2.Zero,
                                                 0, false, 0, game);
                                }
                                break;
                            }
                    }
                }
                // Painting sits outside the new-press check, so dragging with the button held
                // paints every cell passed over. groundEdit is indexed [x, y] by the cursor cell,
                // and a cell is written only when its colour differs.
                if (Panels[Panel].tools[Panels[Panel].Selection].LayerUse == 'g')
                {
                    if (game.groundEdit[(int)game.mouseEdit.X, (int)game.mouseEdit.Y] != 
                        Panels[Panel].tools[Panels[Panel].Selection].color)
                        game.groundEdit[(int)game.mouseEdit.X, (int)game.mouseEdit.Y] =
                            Panels[Panel].tools[Panels[Panel].Selection].color;
                }
            }

            // && binds tighter than ||, so holding the right mouse button removes on every frame,
            // while X removes only on a new press.
            if (Mouse.GetState().RightButton == ButtonState.Pressed ||
                GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.X) && 
                game.prevPad.IsButtonUp(Buttons.X))
            {
                // What gets removed depends on the selected tool's layer, not on what lies in the
                // cell; cases that only break do nothing.
                switch (Panels[Panel].tools[Panels[Panel].Selection].LayerUse)
                {
                    case '*':
                        {
                            break;
                        }
                    case 'a':
                        {
                            // Each loop removes the first match and stops, so one click removes at
                            // most one enemy, checkpoint, ragdoll, breakable and box from this
                            // cell.
                            for (int i = 0; i < game.enemyList.Count; i++)
                            {
                                if (game.enemyList[i].position == game.mouseEdit * 64)
                                {
                                    game.enemyList.RemoveAt(i);
                                    break;
                                }
                            }
                            for (int j = 0; j < game.checkpointList.Count; j++)
                            {
                                if (game.checkpointList[j].Position == game.mouseEdit * 64)
                                {
                                    game.checkpointList.RemoveAt(j);
                                    break;
                                }
                            }
                            for (int k = 0; k < game.ragdollList.Count; k++)
                            {
                                // Vines and bridges are matched by their first mass, which is the
                                // point where they were placed.
                                if (game.ragdollList[k].massArray[0].Position == game.mouseEdit * 64)
                                {
                                    game.ragdollList.RemoveAt(k);
                                    break;
                                }
                            }
                            for (int l = 0; l < game.breakableList.Count; l++)
                            {
                                if (game.breakableList[l].Position == game.mouseEdit * 64)
                                {
                                    game.breakableList.RemoveAt(l);
                                    break;
                                }
                            }
                            for (int m = 0; m < game.rigidList.Count; m++)
                            {
                                // Rigid boxes are matched by the cell position plus half their
                                // width and height, the inverse of the offsets added on placement.
                                if (game.rigidList[m].Position == 
                                    game.mouseEdit * 64 + new Vector2(game.rigidList[m].width / 2,
                                    game.rigidList[m].height / 2))
                                {
                                    game.rigidList.RemoveAt(m);
                                    break;
                                }
                            }
                            break;
                        }
                    case 'b':
                        {
                            for (int i = 0; i < game.blockList.Count; i++)
                            {
                                // A block matches when its Collision value equals the cell's world
                                // position.
                                if (game.blockList[i].Collision == game.mouseEdit * 64)
                                {
                                    game.blockList.RemoveAt(i);
                                    break;
                                }
                            }
                            break;
                        }
                    case 'c':
                        {
                            break;
                        }
                    case 'd':
                        {
                            for (int i = 0; i < game.deathBlockList.Count; i++)
                            {
                                // Death blocks are compared in cell units by dividing their
                                // position by 64 and testing exact equality; for example, (192,
                                // 128) / 64 = (3, 2).
                                if (game.deathBlockList[i].Collision[0] / 64 == game.mouseEdit)
                                {
                                    game.deathBlockList.RemoveAt(i);
                                    break;
                                }
                            }
                            break;
                        }
                    case 'e':
                        {
                            break;
                        }
                    case 'f':
                        {
                            break;
                        }
                    case 'g':
                        {
                            // Erasing sets the ground cell back to White.
                            game.groundEdit[(int)game.mouseEdit.X, (int)game.mouseEdit.Y] = Color.White;
                            break;
                        }
                    case 'l':
                        {
                            break;
                        }
                    case 'o':
                        {
                            // A right click during building cancels the bridge without adding it;
                            // otherwise it removes a placed ragdoll anchored in this cell.
                            if (buildingBridge)
                            {
                                buildingBridge = false;
                                tempBridge = new RopeBridge(Vector2.Zero, Vector2.Zero,
                                             0, false, 0, game);
                            }
                            else
                            {
                                for (int i = 0; i < game.ragdollList.Count(); i++)
                                {
                                    if (game.ragdollList[i].massArray[0].Position == game.mouseEdit * 64)
                                    {
                                        game.ragdollList.RemoveAt(i);
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    case 'v':
                        {
                            for (int i = 0; i < game.sandBlockList.Count; i++)
                            {
                                // Sand and water are compared in cell units as well. One block of
                                // each kind can be removed by the same click.
                                if (game.sandBlockList[i].Collision / 64 == game.mouseEdit )
                                {
                                    game.sandBlockList.RemoveAt(i);
                                    break;
                                }
                            }
                            for (int i = 0; i < game.waterBlockList.Count; i++)
                            {
                                if (game.waterBlockList[i].Collision / 64 == game.mouseEdit )
                                {
                                    game.waterBlockList.RemoveAt(i);
                                    break;
                                }
                            }                            
                            break;
                        }
                    case 'x':
                        {
                            // Every key in use is checked, so keys left after a removal are found
                            // too.
                            foreach (int i in game.buttonList.Keys)
                            {
                                // Buttons are matched in cell units and gates in world pixels,
                                // each against its own position, so a button and a gate are
                                // removed separately.
                                if (game.buttonList[i].Position / 64 == game.mouseEdit)
                                {
                                    game.buttonList.Remove(i);
                                    // Leaving right after Remove matters here, because continuing
                                    // to enumerate a Dictionary after changing it throws.
                                    break;
                                }
                            }
                            for (int i = 0; i < game.gateList.Count; i++)
                            {
                                if (game.gateList[i].Position == game.mouseEdit * 64)
                                {
                                    game.gateList.RemoveAt(i);
                                    break;
                                }
                            }
                            break;
                        }
                    case 'w':
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Opens and closes its own SpriteBatch batch, so it must not be called inside another
        /// Begin/End pair. All positions are fixed screen coordinates across a strip from x 160 to
        /// 1120.
        /// </summary>
        public void Draw()
        {
            game.SpriteBatch.Begin();

            //background
            game.SpriteBatch.Draw(game.backing, new Rectangle(160, 484, 960, 192), Color.White);

            // Arrows at both ends of the strip, rotated a quarter turn each way around the point
            // (32, 32) of the texture.
            game.SpriteBatch.Draw(game.arrow, new Vector2(160, 616), null, Color.White,
                                    MathHelper.ToRadians(-90), new Vector2(32), 1, SpriteEffects.None, 0); 
            game.SpriteBatch.Draw(game.arrow, new Vector2(1120, 616), null, Color.White,
                                    MathHelper.ToRadians(90), new Vector2(32), 1, SpriteEffects.None, 0);
            // The shoulder hint glyph grows from 0.4 to 0.6 scale while its button is held.
            if (GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.LeftShoulder))
            {
                game.SpriteBatch.DrawString(game.controllerFont, "*", new Vector2(160, 564), Color.White, 0, 
                                            game.controllerFont.MeasureString("*") / 2, .6f, SpriteEffects.None, 0);
            }
            else
            {
                game.SpriteBatch.DrawString(game.controllerFont, "*", new Vector2(160, 564), Color.White, 0, 
                                            game.controllerFont.MeasureString("*") / 2, .4f, SpriteEffects.None, 0);
            }
            
            if (GamePad.GetState(game.controllerIndex).IsButtonDown(Buttons.RightShoulder))
            {

                game.SpriteBatch.DrawString(game.controllerFont, "-", new Vector2(1120, 564), Color.White, 0, 
                                            game.controllerFont.MeasureString("-") / 2, .6f, SpriteEffects.None, 0);
            }
            else
            {
                game.SpriteBatch.DrawString(game.controllerFont, "-", new Vector2(1120, 564), Color.White, 0, 
                                            game.controllerFont.MeasureString("-") / 2, .4f, SpriteEffects.None, 0);
            }
            int n = 0;
            // Draws the bridge preview, or the placeholder at the origin when no bridge is being
            // built.
            tempBridge.Draw();
            for (int i = 0; i < Panels[Panel].tools.Count; i++)
            {
                // Slots are 96 pixels apart starting at x 308, so the eighth tool (n = 7) lands at
                // x 980.
                Vector2 pos = new Vector2(308 + n * 96, 580);
                float scale;

                // Oversized icons are scaled down to 64 pixels: a 128-wide icon gets 0.5. Width is
                // tested first, so height is used only when the width is at most 72.
                if (Panels[Panel].tools[i].Icon.Width > 72)
                {
                    scale = 64f / Panels[Panel].tools[i].Icon.Width;
                }
                else if (Panels[Panel].tools[i].Icon.Height > 72)
                {
                    scale = 64f / Panels[Panel].tools[i].Icon.Height;
                }
                else
                {
                    scale = 1;
                }

                // The selected tool is drawn full size and untinted, with a larger label.
                if (Panels[Panel].tools[i] == Panels[Panel].tools[Panels[Panel].Selection])
                {
                    game.SpriteBatch.Draw(Panels[Panel].tools[i].Icon, pos, null, Color.White, 0, 
                                          new Vector2(Panels[Panel].tools[i].Icon.Width,
                                          Panels[Panel].tools[i].Icon.Height) / 2, scale, 
                                          SpriteEffects.None, 0);
                    game.SpriteBatch.DrawString(game.menuFont, Panels[Panel].tools[i].Name, pos + new Vector2(0, 48),
                                Color.White, 0, 
                                game.menuFont.MeasureString(Panels[Panel].tools[i].Name) / 2, .75f, 
                                SpriteEffects.None, 0);
                }
                else
                {
                    // The other tools are dimmed to 80% grey and 80% scale, with smaller labels.
                    game.SpriteBatch.Draw(Panels[Panel].tools[i].Icon, pos, null, new Color(.8f, .8f, .8f), 0,
                                          new Vector2(Panels[Panel].tools[i].Icon.Width,
                                          Panels[Panel].tools[i].Icon.Height) / 2, scale * .8f, 
                                          SpriteEffects.None, 0);
                    game.SpriteBatch.DrawString(game.menuFont, Panels[Panel].tools[i].Name, pos + new Vector2(0, 48),
                                Color.White, 0, 
                                game.menuFont.MeasureString(Panels[Panel].tools[i].Name) / 2, .65f,
                                SpriteEffects.None, 0);
                }
                n++;
            }

            // While a gate tool is selected, a line is drawn from the mouse to the stored button
            // position, shifted by game.worldRef plus (32, 64). The button sprite is drawn there
            // too. Both are skipped while the stored position is the origin.
            if (Panels[Panel].tools[Panels[Panel].Selection].Name == "Horizontal" ||
                Panels[Panel].tools[Panels[Panel].Selection].Name == "Vertical")
            {
                if (tempButtonGate.buttonPos != new Vector2(0, 0))
                {
                    PrimitiveLine line = new PrimitiveLine(game.GraphicsDevice);
                    line.Colour = Color.Blue;
                    line.AddVector(new Vector2(Mouse.GetState().X, Mouse.GetState().Y));
                    line.AddVector(tempButtonGate.buttonPos + game.worldRef + new Vector2(32, 64));
                    line.Render(game.SpriteBatch);
                    game.SpriteBatch.Draw(game.Content.Load<Texture2D>("button"), tempButtonGate.buttonPos + game.worldRef,
                                    Color.White);
                }
            }

            // Defaults of 0 and 1 keep the bar empty, and avoid dividing by zero, for tools with
            // no cap.
            float limit = 1;
            float high = 0;
            string selection = Panels[Panel].tools[Panels[Panel].Selection].Name;
            // Blocks are picked by layer and everything else by name, so these names must match
            // the constructor's.
            if (Panels[Panel].tools[Panels[Panel].Selection].LayerUse == 'b')
            {
                high = game.blockList.Count;
                limit = blocksLimit;
            }
            else if (selection == "Caveman" ||
                selection == "Ranged" ||
                selection == "Skull" ||
                selection == "Yeti" ||
                selection == "Bugs" ||
                selection == "Swarm" ||
                selection == "FireGuy" ||
                selection == "Mutant")
            {
                high = game.enemyList.Count;
                limit = enemyLimit;
            }
            else if (selection == "Button" ||
                    selection == "Vertical" || 
                    selection == "Horizontal")
            {
                // All three button and gate tools show the button count against buttonGateLimit.
                high = game.buttonList.Count;
                limit = buttonGateLimit;
            }
            else if (selection == "Box" ||
                    selection == "Tall Box" ||
                    selection == "Long Box")
            {
                high = game.rigidList.Count;
                limit = rigidBlockLimit;
            }
            else if (selection == "Water" ||
                    selection == "Sand")
            {
                high = game.waterBlockList.Count + 
                       game.sandBlockList.Count;
                limit = watersandLimit;
            }
            else if (selection == "Vine" ||
                    selection == "Bridge")
            {
                // Vines and bridges share one bar, against the summed cap of 30.
                high = game.ragdollList.Count;
                limit = bridgeLimit + vineLimit;
            }
            else if (selection == "Breakable")
            {
                high = game.breakableList.Count;
                limit = breakableLimit;
            }

            // The frame is drawn first so the fill lies over it at the same corner.
            game.SpriteBatch.Draw(limitFrame, new Vector2(920, 60), Color.White);

            // Width is high * (bar width / limit), so the fill grows with the count. Example: 750
            // blocks of 1500 on a 200-pixel bar draws 100 pixels. The source rectangle has the
            // same width, so the texture is cropped, not squashed. If the selected tool matches no
            // branch, high stays 0 and limit 1, so the bar is empty.
            game.SpriteBatch.Draw(limitBar,
                               new Rectangle(920, 60,
                               (int)(high * (limitBar.Width / limit)), limitBar.Height),
                               new Rectangle(0, 0, (int)(high * (limitBar.Width / limit)), limitBar.Height),
                               Color.White);

            // Ends the batch opened at the start of Draw.
            game.SpriteBatch.End();
        }
    }
}
