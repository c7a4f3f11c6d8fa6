/*
 * Declares the game's enums. Most of them are plain lists whose members get the implicit values 0,
 * 1, 2 and so on. From HealthVal onward, the enums give each member an explicit integer, so
 * casting one to int gives that number directly.
 */
#region Using Directives

using Microsoft.Xna.Framework;
using KiloWatt.Runtime.Support;

#endregion

using KiloWatt;
using KiloWatt.Runtime.Time;

namespace SplodeFramework
{
    /// <summary>
    /// An enum for the different types of weaknesses the player may pick up
    /// </summary>
    public enum Weakness
    {
        Fire,
        Ice,
        Acid,
        Lightning,
        Nothing
    }

    /// <summary>
    /// An enum for the different types of strengths the player may pick up
    /// </summary>
    public enum Strength
    {
        /// <summary>
        /// Strength lists its members in the same order as the enum above it, so an int cast maps
        /// between the two (Acid is 2 in both). SplodeFramework.Element orders them Ice, Acid,
        /// Fire, Lightning, so casting Element by number would turn Ice (0) into Fire.
        /// </summary>
        Fire,
        Ice,
        Acid,
        Lightning,
        Nothing
    }

    /// <summary>
    /// contains the possible game states in the game
    /// </summary>
    public enum GameState
    {
        /// <summary>
        /// Values follow declaration order, for example Gameplay is 4. Inserting a member shifts
        /// every later value.
        /// </summary>
        StartScreen,
        MainMenu,
        LoadGame,
        Loading,
        Gameplay,
        Options,
        Pause,
        LevelLoad,
        Exit,
        Editor,
        EditSelect,
        CreateNew,
        End,
        Slideshow,
        IntroVid,
        BetweenLevels,
        Survival,
        Map,
        Next,
        CheckOverwrite,
        Credits,
        Marketplace,
        Help,
        SaveLevel,
        GetDevice
    }

    public enum PickupType
    {
        FIRE_UPGRADE,
        ICE_UPGRADE,
        ACID_UPGRADE,
        LIGHTNING_UPGRADE,
        HOT_PEPPER,
        MEAT_HAUNCH,
        FOSSIL,
        COOLANT,
        REVIVE
    }

    public enum ProjectileAttackType
    {
        FireBall,
        AcidStream,
        Icicle,
        IceBreath,
        Lightning,
        Spears,
        RockBalls,
        ChemicalBombs,
        Rockets,
        AimedRocket,
        Arrows,
        TrackingRocket,
        Laser,
    }

    public enum Mood
    {
        idle,
        angry,
        hurt
    }

    public enum LaserAttack
    {
        diagonal,
        cross,
        side
    }

    public enum CheckpointType
    {
        Start,
        End,
        Midpoint,
        Tunnel
    }

    public enum ButtonType
    {
        LoadLevel,
        GameState,
        Pause
    }

    public enum CurrentAnimation
    {
        WALKING,
        IDLE,
        JUMPING,
        IDLETOWALK,
        BREATHING
    }

    public enum CurrentCycle
    {
        Stationary,
        Guarding,
        Chasing,
        OnFire,
        Dead,
        Attacking,
        Apathetic,
        Dormant,
        Idle,
        Idling,
        Patrolling,
        Sentry
    }

    /// <summary>
    /// Contains the disired art style for a dino
    /// </summary>
    public enum ArtSet
    {
        generic,
        mountain,
        arctic,
        desert,
        jungle,
        wasteland,
        lab,
        moon,
        /// <summary>
        /// The value 999 sits well clear of the consecutive 0 to 7 given to the sets above, so
        /// adding new sets does not change unknown's value.
        /// </summary>
        unknown = 999,
    }

    /// <summary>
    /// An int cast gives the tier number, for example (int)HealthVal.Medium is 45.
    /// </summary>
    public enum HealthVal
    {
        VeryLow = 10,
        Low = 25,
        Medium = 45,
        High = 65,
        VeryHigh = 85
    }

    public enum DamageVal
    {
        VeryLow = 3,
        Low = 6,
        Medium = 8,
        High = 10,
        VeryHigh = 12
    }

    public enum InitialSpeedVal
    {
        VeryLow = 4,
        Low = 5,
        Medium = 6,
        High = 7,
        VeryHigh = 8
    }

    public enum JumpHeightVal
    {
        VeryLow = 1,
        Low = 2,
        Medium = 3,
        High = 4,
        VeryHigh = 5

    }
    public enum JumpLengthVal
    {
        VeryLow = 5,
        Low = 10,
        Medium = 15,
        High = 20,
        VeryHigh = 30
    }

    /// <summary>
    /// AttackHeightVal below shares the Melee (128) and Mid (256) values with this enum, but its
    /// Ranged is 640 rather than 700.
    /// </summary>
    public enum AttackDistanceVal
    {
        Melee = 128,
        Mid = 256,
        Ranged = 700
    }

    public enum AttackHeightVal
    {
        Melee = 128,
        Mid = 256,
        Ranged = 640
    }

    /// <summary>
    /// Tiers are not evenly spaced: the steps are 15, 20, 15 and 25.
    /// </summary>
    public enum ViewDistanceVal
    {
        VeryLow = 25,
        Low = 40,
        Medium = 60,
        High = 75,
        VeryHigh = 100
    }
}
