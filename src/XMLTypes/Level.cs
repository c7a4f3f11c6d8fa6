/*
 * Gathers one level's settings and placed objects in a serializable class: name, world and level
 * IDs, art set, music, dimensions, player start, one list for each kind of object, ground spans
 * and block cells. None of the lists is initialized, so each one is null until it is filled.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace XMLTypes
{
    [Serializable]
    public class Level
    {
        public string Name;
        public int worldID;
        public int levelID;
        public string ArtSet;
        /// <summary>
        /// It is unsigned, so it can't hold a negative value.
        /// </summary>
        public uint Horizon;
        public string musicIntro;
        public string musicLoop;
        public Vector2 Dimensions;
        public int PrecipitationDensity;
        public Vector2 PlayerStart;

        public List<VineInfo> Vines;
        public List<BlockInfo> Blocks;
        public List<ClothInfo> Cloths;
        public List<RigidBodyInfo> RigidBodies;
        public List<EnemyInfo> Enemies;
        public List<LightInfo> Lights;
        public List<PickupInfo> Pickups;
        public List<BridgeInfo> Bridges;
        public List<CheckpointInfo> Checkpoints;
        public List<CustomArtInfo> CustomArtList;
        public List<Rectangle> excavatorList1;
        public List<Rectangle> excavatorList2;
        public List<RigidBlockerInfo> blockerList;
        public List<ButtonGateInfo> buttongateList;
        public List<BreakableInfo> breakableList;
        /// <summary>
        /// Two ground spans, each given by an origin point and an end point.
        /// </summary>
        public Vector2 groundOrigin1;
        public Vector2 groundEnd1;
        public Vector2 groundOrigin2;
        public Vector2 groundEnd2;
        public List<Vector2> DeathBlocks;
        public List<Vector2> SandBlocks;
        public List<Vector2> WaterBlocks;
        public int Powers;
    }
}
