/*
 * Builds one enemy's appearance from its Archetype and plays its jointed animation. The
 * constructor walks every joint sprite package of the archetype and picks up to three textures for
 * each one from that package's texture lists. The choice depends on name substrings, the enemy's
 * type and cycle, the art set, and the archetype's random generator. It stores one
 * JointSpriteGroup per package, in package order. NextFrame steps currentFrame through
 * archetype.animationList[currentAnimation]. Draw places each group at the current frame's joint
 * offset, rotation and scale, so both rely on each frame's jointInfoList lining up with the
 * package order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SplodeFramework
{
  /// <summary>
  /// Encapsulates a separate pairing of form and color.
  /// </summary>
  public class Ectype
  {
    private DinoSplode game;

    /// <summary>
    /// Essential blueprint of an enemy - its form.
    /// </summary>
    public Archetype archetype;

    /// <summary>
    /// The enemy that this ectype belongs to.
    /// </summary>
    public Enemy parent;

    /// <summary>
    /// Index into archetype.animationList. It starts at 1, so the archetype needs at least two
    /// animations before NextFrame, Draw or CurrentAnimationFrameCount is used.
    /// </summary>
    public int currentAnimation;
    /// <summary>
    /// Index into the current animation's frameList. NextFrame keeps it below FrameCount.
    /// </summary>
    public int currentFrame;
    /// <summary>
    /// Counts NextFrame calls since currentFrame last advanced.
    /// </summary>
    public int tempFrame;
    /// <summary>
    /// One entry per joint sprite package, in the same order. Draw pairs entry i with
    /// jointInfoList[i] of the current frame.
    /// </summary>
    public List<JointSpriteGroup> jointSpriteGroupList;
    /// <summary>
    /// Color filter to lighten or darken the artwork.
    /// </summary>
    public Color colour;

    public int CurrentAnimationFrameCount
    {
      get
      {
        return archetype.animationList[currentAnimation].FrameCount;
      }
    }

    public Ectype(DinoSplode game, Archetype archetype, Enemy parent)
    {
      this.game = game;
      this.archetype = archetype;
      this.parent = parent;
      currentAnimation = 1;
      currentFrame = 0;
      tempFrame = 0;
      jointSpriteGroupList = new List<JointSpriteGroup>();
      colour = Color.White;

      // Chosen once per enemy, so every lab piece matched against it comes from the same set. It
      // stays null for any other art set. For example, Next() % 3 == 1 selects "jun".
      String selectedManAbbrev = null;
      if (game.artSet == ArtSet.lab)
      {
        int i = archetype.random.Next() % 3;
        if (i == 0)
        {
          selectedManAbbrev = "mou";
        }
        else if (i == 1)
        {
          selectedManAbbrev = "jun";
        }
        else
        {
          selectedManAbbrev = "des";
        }
      }

      // The three texture locals are reset for each package. A package whose lists are all empty
      // therefore gets a group of three nulls.
      for (int x = 0; x < archetype.listOfJointSpritePackages.Count; x++)
      {
        Texture2D selectedTexture1 = null;
        Texture2D selectedTexture2 = null;
        Texture2D selectedTexture3 = null;

        //If there is a list of textures...
        for (int y = 0; y < archetype.listOfJointSpritePackages[x].listOfTextureLists.Count; y++)
        {
          // Empty lists are skipped. This keeps the random index below in range and leaves that
          // package's slots unchanged.
          if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count > 0)
          {
            if (archetype.name == "CM" || archetype.name == "YE")
            {
              // Clears texture1 for package 4 of a ranged caveman. Later branches set texture1
              // only when y is 0, so a later non-empty list leaves it null.
              if (x == 4 && parent.theType == Enemy.EnemyType.RangedCaveman)
              {
                selectedTexture1 = null;
              }
            }

            // Package 9 of CM and YE. List 0 supplies the base texture, list 1 a colour layer
            // matched to that base, and list 2 a third layer.
            if ((archetype.name == "CM" || archetype.name == "YE") && x == 9)
            {
              switch (y)
              {
                case 0:
                  // A burning enemy takes the first base whose name contains "Fir". If none
                  // matches, texture1 stays as it was.
                  if (parent.currentCycle == CurrentCycle.OnFire)
                  {
                    for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                    {
                      if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Fir"))
                      {
                        selectedTexture1 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                        break;
                      }
                    }
                  }
                  else if (parent.theType == Enemy.EnemyType.NukLuk)
                  {
                    // NukLuk enemies take the first base whose name contains "Nuk".
                    for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                    {
                      if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Nuk"))
                      {
                        selectedTexture1 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                        break;
                      }
                    }
                  }
                  else
                  {
                    // Any other enemy redraws at random until it gets a base without "Fir", so
                    // fire art appears only on burning enemies.
                    int j = -1;
                    do
                    {
                      j = archetype.random.Next() % archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count;
                    } while (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][j].Name.Contains("Fir"));
                    selectedTexture1 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][j];
                    selectedTexture1.Name = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][j].Name;
                  }

                  if (parent.theType == Enemy.EnemyType.Yeti)
                  {
                    // A Yeti that draws a "Nuk" base gets no base. Because case 1 checks for null,
                    // it then also gets no colour layer.
                    if (selectedTexture1 != null && selectedTexture1.Name.Contains("Nuk"))
                    {
                      selectedTexture1 = null;
                    }
                  }
                  break;
                case 1:
                  // The colour family is taken from the base name. The checks run Bla, Gre, Whi,
                  // Bro, Blo, Ora, and the first substring found wins.
                  if (selectedTexture1 != null)
                  {
                    if (selectedTexture1.Name.Contains("Bla"))
                    {
                      // Collects the list-1 textures in the same family plus any containing "NoB".
                      // For example, three such entries give an index of Next() % 3.
                      List<Texture2D> listOfThisColor = new List<Texture2D>();
                      for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                      {
                        if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Bla") || archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("NoB"))
                        {
                          listOfThisColor.Add(archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i]);
                        }
                      }
                      // This test holds for any non-empty list, because Next never returns a
                      // negative number. It still uses up one value from the archetype's shared
                      // generator.
                      if (archetype.random.Next() % listOfThisColor.Count >= 0)
                      {
                        int index = archetype.random.Next() % listOfThisColor.Count;
                        selectedTexture2 = listOfThisColor[index];
                      }
                      // Leaves the switch, so the fallback pick at the end of case 1 is skipped.
                      break;
                    }
                    if (selectedTexture1.Name.Contains("Gre"))
                    {
                      List<Texture2D> listOfThisColor = new List<Texture2D>();
                      for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                      {
                        if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Gre") || archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("NoB"))
                        {
                          listOfThisColor.Add(archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i]);
                        }
                      }
                      if (archetype.random.Next() % listOfThisColor.Count >= 0)
                      {
                        int index = archetype.random.Next() % listOfThisColor.Count;
                        selectedTexture2 = listOfThisColor[index];
                      }
                      break;
                    }
                    if (selectedTexture1.Name.Contains("Whi"))
                    {
                      List<Texture2D> listOfThisColor = new List<Texture2D>();
                      for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                      {
                        if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Whi") || archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("NoB"))
                        {
                          listOfThisColor.Add(archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i]);
                        }
                      }
                      if (archetype.random.Next() % listOfThisColor.Count >= 0)
                      {
                        int index = archetype.random.Next() % listOfThisColor.Count;
                        selectedTexture2 = listOfThisColor[index];
                      }
                      break;
                    }
                    if (selectedTexture1.Name.Contains("Bro"))
                    {
                      List<Texture2D> listOfThisColor = new List<Texture2D>();
                      for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                      {
                        if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Bro") || archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("NoB"))
                        {
                          listOfThisColor.Add(archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i]);
                        }
                      }
                      if (archetype.random.Next() % listOfThisColor.Count >= 0)
                      {
                        int index = archetype.random.Next() % listOfThisColor.Count;
                        selectedTexture2 = listOfThisColor[index];
                      }
                      break;
                    }
                    if (selectedTexture1.Name.Contains("Blo"))
                    {
                      List<Texture2D> listOfThisColor = new List<Texture2D>();
                      for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                      {
                        if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Blo") || archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("NoB"))
                        {
                          listOfThisColor.Add(archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i]);
                        }
                      }
                      if (archetype.random.Next() % listOfThisColor.Count >= 0)
                      {
                        int index = archetype.random.Next() % listOfThisColor.Count;
                        selectedTexture2 = listOfThisColor[index];
                      }
                      break;
                    }
                    if (selectedTexture1.Name.Contains("Ora"))
                    {
                      List<Texture2D> listOfThisColor = new List<Texture2D>();
                      for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                      {
                        if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("Ora") || archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("NoB"))
                        {
                          listOfThisColor.Add(archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i]);
                        }
                      }
                      if (archetype.random.Next() % listOfThisColor.Count >= 0)
                      {
                        int index = archetype.random.Next() % listOfThisColor.Count;
                        selectedTexture2 = listOfThisColor[index];
                      }
                      break;
                    }
                    // A base whose name matches none of the six families gets any texture from
                    // list 1.
                    int ii = archetype.random.Next() % archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count;
                    selectedTexture2 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][ii];
                  }
                  break;
                case 2:
                  // Lab cavemen take the first third layer whose name contains the chosen
                  // abbreviation. If nothing matches, texture3 stays null.
                  if (game.artSet == ArtSet.lab && archetype.name == "CM")
                  {
                    for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                    {
                      if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains(selectedManAbbrev))
                      {
                        selectedTexture3 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                        break;
                      }
                    }
                  }
                  else
                  {
                    // Any other CM or YE enemy gets a random third layer.
                    int i = archetype.random.Next() % archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count;
                    selectedTexture3 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                  }
                  break;
              }
            }
            else if (parent.theType == Enemy.EnemyType.AttackSwarm && (x == 0 || x == 2))
            {
              // For AttackSwarm packages 0 and 2, only list 0 is used. Its first texture
              // containing "WIN" goes into texture3, and texture1 and texture2 stay null.
              switch (y)
              {
                case 0:
                  for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                  {
                    if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("WIN"))
                    {
                      selectedTexture3 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                      break;
                    }
                  }
                  break;
              }
            }
            else if (parent.theType == Enemy.EnemyType.SlowSwarm && (x == 0 || x == 2))
            {
              // SlowSwarm does the same as AttackSwarm, matching "LEG" instead of "WIN".
              switch (y)
              {
                case 0:
                  for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                  {
                    if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains("LEG"))
                    {
                      selectedTexture3 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                      break;
                    }
                  }
                  break;
              }
            }
            else if (archetype.name == "CM" && game.artSet == ArtSet.lab)
            {
              // For the listed packages of a lab caveman, each non-empty list is searched for the
              // abbreviation. A match in a later list replaces texture3 from an earlier one.
              switch (x)
              {
                case 0:  //Torso
                case 2:  //Disembodied head
                case 3:  //Long arm upper
                case 4:  //Long arm lower
                case 5:
                case 9:  //Body
                case 11: //Head
                  if (selectedManAbbrev != null)
                  {
                    for (int i = 0; i < archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count; i++)
                    {
                      if (archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i].Name.Contains(selectedManAbbrev))
                      {
                        selectedTexture3 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                        break;
                      }
                    }
                    // The head packages 11 and 2 also take the first texture of the current list
                    // as texture1 if they have none yet.
                    if ((x == 11 || x == 2) && selectedTexture1 == null)
                    {
                      selectedTexture1 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][0];
                    }
                  }
                  break;
                default:
                  //Random.
                  int j = archetype.random.Next() % archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count;
                  // The random pick goes to the slot matching the list index. Lists past index 2
                  // use up a random value but fill nothing.
                  switch (y)
                  {
                    case 0:
                      selectedTexture1 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][j];
                      break;
                    case 1:
                      selectedTexture2 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][j];
                      break;
                    case 2:
                      selectedTexture3 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][j];
                      break;
                  }
                  break;
              }
            }
            else
            {
              //Random.
              int i = archetype.random.Next() % archetype.listOfJointSpritePackages[x].listOfTextureLists[y].Count;
              // The general case picks at random from each list into the slot for its index. Any
              // list past index 2 is ignored after its random draw.
              switch (y)
              {
                case 0:
                  selectedTexture1 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                  break;
                case 1:
                  selectedTexture2 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                  break;
                case 2:
                  selectedTexture3 = archetype.listOfJointSpritePackages[x].listOfTextureLists[y][i];
                  break;
              }
            }

            //Sexual dimorphism.
            if (parent.theType == Enemy.EnemyType.Yeti)
            {
              // This runs after every branch and after each list, so whatever filled texture2 for
              // Yeti packages 7 and 12 is cleared again.
              if (x == 7 || x == 12)
              {
                //Additional textures don't exist for females.
                selectedTexture2 = null;
              }
            }
          }
        }
        // The group is built only after all of the package's lists are processed, which keeps
        // jointSpriteGroupList indices equal to package indices.
        JointSpriteGroup spriteGroup = new JointSpriteGroup();
        spriteGroup.texture1 = selectedTexture1;
        spriteGroup.texture2 = selectedTexture2;
        spriteGroup.texture3 = selectedTexture3;
        jointSpriteGroupList.Add(spriteGroup);
      }
    }

    /// <summary>
    /// Called once per update. A frame lasts 60 / frameRate calls.
    /// </summary>
    public void NextFrame()
    {
      tempFrame++;
      // For example, a frameRate of 15 gives 60 / 15 = 4, so currentFrame advances on every fourth
      // call and tempFrame restarts at 0.
      if (tempFrame == 60 / archetype.animationList[currentAnimation].frameRate)
      {
        tempFrame = 0;
        currentFrame++;
      }

      // Looping animations wrap to frame 0. Other animations hold their last frame.
      if (currentFrame >= archetype.animationList[currentAnimation].FrameCount)
      {
        if (archetype.animationList[currentAnimation].isLooping)
        {
          currentFrame = 0;
        }
        else
        {
          currentFrame = archetype.animationList[currentAnimation].FrameCount - 1;
        }
      }
    }

    /// <summary>
    /// For each joint, the textures are drawn centred on their own midpoint at location plus the
    /// joint offset, using the joint's rotation and scale. They are issued in the order texture3,
    /// texture2, texture1, so with equal layer depths texture1 comes last.
    /// </summary>
    public void Draw(Vector2 location, SpriteEffects flipped)
    {
      for (int i = 0; i < jointSpriteGroupList.Count; i++)
      {
        // When the caller passes SpriteEffects.None, the frame is mirrored: the joint X offset and
        // rotation are negated and each texture is flipped horizontally.
        if (flipped == SpriteEffects.None)
        {
          if (jointSpriteGroupList[i].texture3 != null)
          {
            game.SpriteBatch.Draw(
                jointSpriteGroupList[i].texture3,
                location + new Vector2(-archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position.X, archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position.Y),
                null,
                colour,
                -archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].rotation,
                new Vector2(jointSpriteGroupList[i].texture3.Width / 2f, jointSpriteGroupList[i].texture3.Height / 2f),
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].scale,
                SpriteEffects.FlipHorizontally,
                0);
          }

          if (jointSpriteGroupList[i].texture2 != null)
          {
            game.SpriteBatch.Draw(
                jointSpriteGroupList[i].texture2,
                location + new Vector2(-archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position.X, archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position.Y),
                null,
                colour,
                -archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].rotation,
                new Vector2(jointSpriteGroupList[i].texture2.Width / 2f, jointSpriteGroupList[i].texture2.Height / 2f),
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].scale,
                SpriteEffects.FlipHorizontally,
                0);
          }

          if (jointSpriteGroupList[i].texture1 != null)
          {
            game.SpriteBatch.Draw(
                jointSpriteGroupList[i].texture1,
                location + new Vector2(-archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position.X, archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position.Y),
                null,
                colour,
                -archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].rotation,
                new Vector2(jointSpriteGroupList[i].texture1.Width / 2f, jointSpriteGroupList[i].texture1.Height / 2f),
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].scale,
                SpriteEffects.FlipHorizontally,
                0);
          }
        }
        else
        {
          // Any other flip value draws the frame data as stored, with no sprite flip.
          if (jointSpriteGroupList[i].texture3 != null)
          {
            game.SpriteBatch.Draw(
                jointSpriteGroupList[i].texture3,
                location + (archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position),
                null,
                colour,
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].rotation,
                new Vector2(jointSpriteGroupList[i].texture3.Width / 2f, jointSpriteGroupList[i].texture3.Height / 2f),
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].scale,
                SpriteEffects.None,
                0);
          }

          if (jointSpriteGroupList[i].texture2 != null)
          {
            game.SpriteBatch.Draw(
                jointSpriteGroupList[i].texture2,
                location + (archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position),
                null,
                colour,
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].rotation,
                new Vector2(jointSpriteGroupList[i].texture2.Width / 2f, jointSpriteGroupList[i].texture2.Height / 2f),
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].scale,
                SpriteEffects.None,
                0);
          }

          if (jointSpriteGroupList[i].texture1 != null)
          {
            game.SpriteBatch.Draw(
                jointSpriteGroupList[i].texture1,
                location + (archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].position),
                null,
                colour,
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].rotation,
                new Vector2(jointSpriteGroupList[i].texture1.Width / 2f, jointSpriteGroupList[i].texture1.Height / 2f),
                archetype.animationList[currentAnimation].frameList[currentFrame].jointInfoList[i].scale,
                SpriteEffects.None,
                0);
          }
        }
      }
    }
  }

  /// <summary>
  /// Up to three texture layers for one joint. Draw skips any layer that is null.
  /// </summary>
  public struct JointSpriteGroup
  {
    public Texture2D texture1;
    public Texture2D texture2;
    public Texture2D texture3;

    public JointSpriteGroup(Texture2D tex1, Texture2D tex2, Texture2D tex3)
    {
      texture1 = tex1;
      texture2 = tex2;
      texture3 = tex3;
    }
  }
}
