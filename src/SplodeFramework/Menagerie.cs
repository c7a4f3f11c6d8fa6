/*
 * Builds one Archetype per enemy and boss kind from a short code and an ordered list of suffixes.
 * It then registers that archetype's animations, each with a true/false flag and a number (60, 30
 * or 20). The constructor only describes the archetypes; textures come later from LoadTextures.
 * LoadTextures loads four archetypes for every art set and the rest only for the current art set,
 * keyed by the first three letters of its name. An archetype not chosen for the current art set
 * gets no textures loaded by this class.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using XMLTypes;

namespace SplodeFramework
{
    public class Menagerie
    {
        /// <summary>
        /// Passed into every archetype and read by LoadTextures to pick the current art set.
        /// </summary>
        public DinoSplode game;
        /// <summary>
        /// Caveman, SkullTeam, Yeti and Swarm load for every art set.
        /// </summary>
        public Archetype Caveman;
        /// <summary>
        /// Mutant loads only for the lab and moon art sets.
        /// </summary>
        public Archetype Mutant;
        public Archetype SkullTeam;
        public Archetype Yeti;
        public Archetype Swarm;

        /// <summary>
        /// Each of these gets textures only in its own art set's branch of LoadTextures: desert,
        /// mountain, lab, jungle, and moon for both Parallox parts.
        /// </summary>
        public Archetype BossScientist;
        public Archetype Leela;
        public Archetype Scourge;
        public Archetype Babi;
        public Archetype ParalloxBody;
        public Archetype ParalloxArm;

        public Menagerie(DinoSplode game)
        {
            this.game = game;
            // A new list is made for each archetype below, so no two archetypes are handed the
            // same list object. This first list goes to Caveman.
            List<string> partEndings = new List<string>();

            #region Caveman (CM)
            // Twelve suffixes, passed in this order with the code "CM".
            partEndings.Add("BL");
            partEndings.Add("BF");
            partEndings.Add("WUA");
            partEndings.Add("WFA");
            partEndings.Add("WH");
            partEndings.Add("FL");
            partEndings.Add("FF");
            partEndings.Add("Bo");
            partEndings.Add("WS");
            partEndings.Add("He");
            partEndings.Add("SUA");
            partEndings.Add("SFA");

            Caveman = new Archetype(game, "CM", partEndings);

            // Each call names one animation with a flag and a number. For Caveman every number is
            // 60, and only IdleToWalk and Death get false.
            Caveman.SetAnimationAttributes("Idle", true, 60);
            Caveman.SetAnimationAttributes("IdleToWalk", false, 60);
            Caveman.SetAnimationAttributes("Walk", true, 60);
            Caveman.SetAnimationAttributes("Attack", true, 60);
            Caveman.SetAnimationAttributes("Flail", true, 60);
            Caveman.SetAnimationAttributes("Throw", true, 60);
            Caveman.SetAnimationAttributes("Death", false, 60);
            #endregion

            #region Mutant (MU)
            // Mutant gets the caveman's twelve suffixes in a fresh list.
            partEndings = new List<string>();
            partEndings.Add("BL");
            partEndings.Add("BF");
            partEndings.Add("WUA");
            partEndings.Add("WFA");
            partEndings.Add("WH");
            partEndings.Add("FL");
            partEndings.Add("FF");
            partEndings.Add("Bo");
            partEndings.Add("WS");
            partEndings.Add("He");
            partEndings.Add("SUA");
            partEndings.Add("SFA");

            Mutant = new Archetype(game, "MU", partEndings);

            // Idle 20 and IdleToWalk 30 differ from the 60 used elsewhere here. Mutant has no
            // Throw animation.
            Mutant.SetAnimationAttributes("Idle", true, 20);
            Mutant.SetAnimationAttributes("IdleToWalk", false, 30);
            Mutant.SetAnimationAttributes("Walk", true, 60);
            Mutant.SetAnimationAttributes("Attack", true, 60);
            Mutant.SetAnimationAttributes("Flail", true, 60);
            Mutant.SetAnimationAttributes("Death", false, 60);
            #endregion

            #region SkullTeam (ST)
            // Sixteen entries, with BL, BF, FL, FF and Sp each listed twice. The list keeps
            // duplicates and order exactly as given.
            partEndings = new List<string>();
            partEndings.Add("SBa");
            partEndings.Add("BL");
            partEndings.Add("BF");
            partEndings.Add("FL");
            partEndings.Add("FF");
            partEndings.Add("BL");
            partEndings.Add("BF");
            partEndings.Add("FL");
            partEndings.Add("FF");
            partEndings.Add("SBe");
            partEndings.Add("Sp");
            partEndings.Add("SHo");
            partEndings.Add("SNo");
            partEndings.Add("SCh");
            partEndings.Add("Sp");
            partEndings.Add("SCr");

            SkullTeam = new Archetype(game, "ST", partEndings);

            // No Death animation is registered for SkullTeam; its attacks are ForwardAttack,
            // UpwardAttack and DoubleAttack.
            SkullTeam.SetAnimationAttributes("Idle", true, 20);
            SkullTeam.SetAnimationAttributes("IdleToWalk", false, 60);
            SkullTeam.SetAnimationAttributes("Walk", true, 60);
            SkullTeam.SetAnimationAttributes("ForwardAttack", true, 60);
            SkullTeam.SetAnimationAttributes("UpwardAttack", true, 60);
            SkullTeam.SetAnimationAttributes("DoubleAttack", true, 60);
            #endregion

            #region Yeti (YE)
            // Thirteen suffixes: the caveman's twelve reordered with the WUA/WFA/WH group first,
            // plus SH.
            partEndings = new List<string>();
            partEndings.Add("WUA");
            partEndings.Add("WFA");
            partEndings.Add("WH");
            partEndings.Add("BL");
            partEndings.Add("BF");
            partEndings.Add("FL");
            partEndings.Add("FF");
            partEndings.Add("Bo");
            partEndings.Add("WS");
            partEndings.Add("He");
            partEndings.Add("SUA");
            partEndings.Add("SFA");
            partEndings.Add("SH");

            Yeti = new Archetype(game, "YE", partEndings);

            // Idle uses 30, and Death is the only Yeti animation registered with false.
            Yeti.SetAnimationAttributes("Idle", true, 30);
            Yeti.SetAnimationAttributes("Walk", true, 60);
            Yeti.SetAnimationAttributes("Attack1", true, 60);
            Yeti.SetAnimationAttributes("Attack2", true, 60);
            Yeti.SetAnimationAttributes("DoubleSmash", true, 60);
            Yeti.SetAnimationAttributes("Death", false, 60);
            #endregion

            #region Swarm (SW)

            // Four entries, with Li listed twice.
            partEndings = new List<string>();
            partEndings.Add("Li");
            partEndings.Add("Bo");
            partEndings.Add("Li");
            partEndings.Add("He");

            Swarm = new Archetype(game, "SW", partEndings);

            // All three animations get true and 60.
            Swarm.SetAnimationAttributes("Attack", true, 60);
            Swarm.SetAnimationAttributes("Walk", true, 60);
            Swarm.SetAnimationAttributes("Fly", true, 60);
            #endregion

            #region BossScientist (bo-SC)
            // BossScientist uses the caveman's twelve suffixes, with only Idle and Death
            // registered.
            partEndings = new List<string>();
            partEndings.Add("BL");
            partEndings.Add("BF");
            partEndings.Add("WUA");
            partEndings.Add("WFA");
            partEndings.Add("WH");
            partEndings.Add("FL");
            partEndings.Add("FF");
            partEndings.Add("Bo");
            partEndings.Add("WS");
            partEndings.Add("He");
            partEndings.Add("SUA");
            partEndings.Add("SFA");

            BossScientist = new Archetype(game, "bo-SC", partEndings);

            BossScientist.SetAnimationAttributes("Idle", true, 60);
            BossScientist.SetAnimationAttributes("Death", false, 60);
            #endregion

            #region BossLeela (bo-LE)
            // Leela adds BA to the caveman's twelve suffixes, thirteen in all. Every one of its
            // seven animations except Idle is registered with false.
            partEndings = new List<string>();
            partEndings.Add("WUA");
            partEndings.Add("WFA");
            partEndings.Add("WH");
            partEndings.Add("BA");
            partEndings.Add("BL");
            partEndings.Add("BF");
            partEndings.Add("FL");
            partEndings.Add("FF");
            partEndings.Add("Bo");
            partEndings.Add("WS");
            partEndings.Add("He");
            partEndings.Add("SUA");
            partEndings.Add("SFA");

            this.Leela = new Archetype(game, "bo-LE", partEndings);

            this.Leela.SetAnimationAttributes("Idle", true, 60);
            this.Leela.SetAnimationAttributes("AimDown", false, 60);
            this.Leela.SetAnimationAttributes("AimUp", false, 60);
            this.Leela.SetAnimationAttributes("ShootDown", false, 60);
            this.Leela.SetAnimationAttributes("ShootUp", false, 60);
            this.Leela.SetAnimationAttributes("DownToIdle", false, 60);
            this.Leela.SetAnimationAttributes("DownToUp", false, 60);
            #endregion

            #region Scourge (bo-SR)
            // Thirteen suffixes. No SetAnimationAttributes calls follow, so this class registers
            // no animations for Scourge.
            partEndings = new List<string>();
            partEndings.Add("LH");
            partEndings.Add("RH");
            partEndings.Add("Bo");
            partEndings.Add("LFA");
            partEndings.Add("LUA");
            partEndings.Add("RFA");
            partEndings.Add("RUA");
            partEndings.Add("LL");
            partEndings.Add("RL");
            partEndings.Add("He");
            partEndings.Add("LB");
            partEndings.Add("RB");
            partEndings.Add("Ja");

            Scourge = new Archetype(game, "bo-SR", partEndings);
            #endregion

            #region bo-BG (Babi)
            // Babi has six suffixes and only a Walk animation.
            partEndings = new List<string>();
            partEndings.Add("BA");
            partEndings.Add("BH");
            partEndings.Add("He");
            partEndings.Add("Ja");
            partEndings.Add("FA");
            partEndings.Add("FH");

            Babi = new Archetype(game, "bo-BG", partEndings);

            Babi.SetAnimationAttributes("Walk", true, 60);
            #endregion

            #region bo-PB (ParalloxBody)
            // ParalloxBody has six suffixes and only an Idle animation.
            partEndings = new List<string>();
            partEndings.Add("Bo");
            partEndings.Add("LT");
            partEndings.Add("RT");
            partEndings.Add("He");
            partEndings.Add("LB");
            partEndings.Add("RB");

            ParalloxBody = new Archetype(game, "bo-PB", partEndings);

            ParalloxBody.SetAnimationAttributes("Idle", true, 60);
            #endregion

            #region bo-PA (ParalloxArm)
            // ParalloxArm has three suffixes; Idle is registered true and its four other
            // animations false.
            partEndings = new List<string>();
            partEndings.Add("Ar");
            partEndings.Add("Sp");
            partEndings.Add("Ha");

            ParalloxArm = new Archetype(game, "bo-PA", partEndings);

            ParalloxArm.SetAnimationAttributes("Idle", true, 60);
            ParalloxArm.SetAnimationAttributes("Smash", false, 60);
            ParalloxArm.SetAnimationAttributes("Swipe", false, 60);
            ParalloxArm.SetAnimationAttributes("Shoot", false, 60);
            ParalloxArm.SetAnimationAttributes("ShootReturn", false, 60);
            #endregion
        }

        /// <summary>
        /// The prefix passed is the first three characters of the ArtSet name: mountain gives "mou"
        /// and lab gives "lab". Substring(0, 3) throws for any ArtSet name shorter than three
        /// characters.
        /// </summary>
        public void LoadTextures(List<EnemyInfo> levelEnemies)
        {
            // These four load before the branch, so they load for every art set.
            Caveman.LoadTextures(game.artSet.ToString().Substring(0, 3));
            SkullTeam.LoadTextures(game.artSet.ToString().Substring(0, 3));
            Yeti.LoadTextures(game.artSet.ToString().Substring(0, 3));
            Swarm.LoadTextures(game.artSet.ToString().Substring(0, 3));
            // At most one branch runs. An art set matching none of the five loads only the four
            // archetypes above.
            if (game.artSet == ArtSet.mountain)
            {
                Leela.LoadTextures(game.artSet.ToString().Substring(0, 3));
            }
            else if (game.artSet == ArtSet.desert)
            {
                BossScientist.LoadTextures(game.artSet.ToString().Substring(0, 3));
            }
            else if (game.artSet == ArtSet.jungle)
            {
                Babi.LoadTextures(game.artSet.ToString().Substring(0, 3));
            }
            else if (game.artSet == ArtSet.lab)
            {
                // Lab loads the Scourge archetype and Mutant.
                Scourge.LoadTextures(game.artSet.ToString().Substring(0, 3));
                Mutant.LoadTextures(game.artSet.ToString().Substring(0, 3));
            }
            else if (game.artSet == ArtSet.moon)
            {
                // Moon loads Mutant plus both Parallox archetypes.
                Mutant.LoadTextures(game.artSet.ToString().Substring(0, 3));
                ParalloxBody.LoadTextures(game.artSet.ToString().Substring(0, 3));
                ParalloxArm.LoadTextures(game.artSet.ToString().Substring(0, 3));
            }
        }
    }
}
