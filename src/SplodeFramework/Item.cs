/*
 * Keeps the level's pickups as a list of type and world position, and turns touching one into a
 * lasting effect on the player or the game. Update runs every frame and checks each pickup against
 * a fixed screen point offset by the world scroll. A hit applies the effect for that type, plays a
 * cue, spawns sparks and removes the pickup. Draw renders the pickups inside the screen's
 * horizontal span with the texture loaded for their type, and Clear empties the list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace SplodeFramework
{
    /// <summary>
    /// A plain value pairing a pickup kind with its world position. The game argument is accepted
    /// but not stored.
    /// </summary>
    public struct Pickup
    {
        public PickupType type;
        public Vector2 position;
        public Pickup(DinoSplode game, PickupType t, Vector2 pos)
        {
            type = t;
            position = pos;
        }
    }

    public class Item
    {
        DinoSplode game;

        /// <summary>
        /// Positions are in world space. Update and Draw add game.worldRef to get screen
        /// coordinates.
        /// </summary>
        public List<Pickup> pickupList;

        Texture2D fireUpgradeTex, iceUpgradeTex, acidUpgradeTex, lightningUpgradeTex, hotPepperTex, meatHaunchTex, fossilTex, coolantTex;

        Cue cue;

        public Item(DinoSplode g)
        {
            game = g;
            pickupList = new List<Pickup>();
            // The sellOut flag picks which of two textures stands for the coolant pickup. Every
            // other pickup type has a single texture.
            if (game.sellOut)
            {
                coolantTex = game.Content.Load<Texture2D>("Pickups/deodorant");
            }
            else
            {
                coolantTex = game.Content.Load<Texture2D>("Pickups/coolant");
            }
            fireUpgradeTex = game.Content.Load<Texture2D>("Pickups/fire_upgrade");
            iceUpgradeTex = game.Content.Load<Texture2D>("Pickups/ice_upgrade");
            acidUpgradeTex = game.Content.Load<Texture2D>("Pickups/acid_upgrade");
            lightningUpgradeTex = game.Content.Load<Texture2D>("Pickups/lightning_upgrade");
            meatHaunchTex = game.Content.Load<Texture2D>("Pickups/meat_haunch");
            hotPepperTex = game.Content.Load<Texture2D>("Pickups/hot_pepper");
            fossilTex = game.Content.Load<Texture2D>("Pickups/fossil");
        }

        public void AddPickup(PickupType t, Vector2 pos)
        {
            Pickup thePickup = new Pickup(game, t, pos);
            pickupList.Add(thePickup);
        }

        public void Update()
        {
            // Iterating backwards lets entries be removed mid-loop without skipping the element
            // that would shift into the current index.
            for (int i = pickupList.Count - 1; i >= 0; i--)
            {
                // A pickup counts as reached when its screen position is within 64 px of (624,
                // 334) on both axes. For example, a pickup at screen (600, 300) is 24 and 34 away
                // and is collected.
                if (MathHelper.Distance(624, pickupList[i].position.X + game.worldRef.X) < 64 && MathHelper.Distance(334, pickupList[i].position.Y + game.worldRef.Y) < 64)
                {
                    bool pickupCollected = true;
                    switch (pickupList[i].type)
                    {
                        case PickupType.FIRE_UPGRADE:
                            cue = game.soundBank.GetCue("eating");
                            game.thePlayer.FireDamageCounter += 1;
                            cue.Play();
                            break;
                        case PickupType.ACID_UPGRADE:
                            cue = game.soundBank.GetCue("eating");
                            game.thePlayer.AcidDamageCounter += 1;
                            cue.Play();
                            break;
                        case PickupType.ICE_UPGRADE:
                            cue = game.soundBank.GetCue("eating");
                            game.thePlayer.IceDamageCounter += 1;
                            cue.Play();
                            break;
                        case PickupType.LIGHTNING_UPGRADE:
                            cue = game.soundBank.GetCue("eating");
                            game.thePlayer.LightningDamageCounter += 1;
                            cue.Play();
                            break;
                        case PickupType.COOLANT:
                            // The check runs before the increment, so the sixth coolant and every
                            // one after it also lower Heat by 256. The first five only raise the
                            // count.
                            if (game.thePlayer.CoolantCount >= 5)
                            {
                                game.thePlayer.Heat -= 256;
                            }
                            game.thePlayer.CoolantCount += 1;
                            cue = game.soundBank.GetCue("pickup1");
                            cue.Play();
                            break;
                        case PickupType.HOT_PEPPER:
                            cue = game.soundBank.GetCue("eating");
                            // Each pepper adds 0.2, so five peppers add 1.0 to
                            // HeatResistanceCounter.
                            game.thePlayer.HeatResistanceCounter += 0.2f;
                            cue.Play();
                            break;
                        case PickupType.MEAT_HAUNCH:
                            cue = game.soundBank.GetCue("eating");
                            game.thePlayer.MaxHealth += 5;
                            cue.Play();
                            break;
                        // Fossils change game-level state, game.fossilDisplay, rather than a
                        // player stat.
                        case PickupType.FOSSIL:
                            game.fossilDisplay++;
                            cue = game.soundBank.GetCue("pickup2");
                            cue.Play();
                            break;
                        default:
                            break;
                    }
                    // Types without a case still reach this block, so any pickup in range is
                    // removed and sparks are spawned for it.
                    if (pickupCollected)
                    {
                        game.theParticleManager.sparks.AddParticles(pickupList[i].position);
                        pickupList.Remove(pickupList[i]);
                    }
                }
            }
        }

        public void Draw()
        {
            // Draw opens and closes its own SpriteBatch batch, so it must be called outside any
            // other Begin/End pair on the same SpriteBatch; XNA throws if Begin is called twice.
            game.SpriteBatch.Begin();
            for (int i = 0; i < pickupList.Count; i++)
            {
                // Horizontal culling only: a pickup is drawn while its screen X lies between -32
                // and SCREEN_WIDTH.
                if (pickupList[i].position.X + game.worldRef.X > -32 && pickupList[i].position.X + game.worldRef.X < DinoSplode.SCREEN_WIDTH)
                {
                    switch (pickupList[i].type)
                    {
                        case PickupType.COOLANT:
                            game.SpriteBatch.Draw(coolantTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                        case PickupType.FIRE_UPGRADE:
                            game.SpriteBatch.Draw(fireUpgradeTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                        case PickupType.ICE_UPGRADE:
                            game.SpriteBatch.Draw(iceUpgradeTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                        case PickupType.ACID_UPGRADE:
                            game.SpriteBatch.Draw(acidUpgradeTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                        case PickupType.LIGHTNING_UPGRADE:
                            game.SpriteBatch.Draw(lightningUpgradeTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                        case PickupType.MEAT_HAUNCH:
                            game.SpriteBatch.Draw(meatHaunchTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                        case PickupType.HOT_PEPPER:
                            game.SpriteBatch.Draw(hotPepperTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                        case PickupType.FOSSIL:
                            game.SpriteBatch.Draw(fossilTex, pickupList[i].position + game.worldRef, Color.White);
                            break;
                    }
                }
            }
            game.SpriteBatch.End();
        }

        /// <summary>
        /// Removes every pickup at once, with no effects or sparks.
        /// </summary>
        public void Clear()
        {
            pickupList.Clear();
        }
    }
}
