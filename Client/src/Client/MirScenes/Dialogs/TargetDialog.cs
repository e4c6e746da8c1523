/*
 * Keeps a small on-screen panel in step with whichever monster or player is currently targeted.
 * UpdateTarget is the entry point: it drops the previous target and its status icons, then passes
 * the object to the monster or player routine. That routine fills in the name, level text and
 * portrait, and the panel is then repositioned and its poison icons rebuilt. The health bar and
 * its text are not kept as lasting controls; the AfterDraw handler redraws them each time it
 * fires, reading whichever of mob or player is set. Hide clears both references, so that drawing
 * no longer has a target to read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Client.MirControls;
using Client.MirGraphics;
using Client.MirObjects;
using Font = System.Drawing.Font;
using Size = System.Drawing.Size;

namespace Client.MirScenes.Dialogs
{
    public class TargetDialog : MirImageControl
    {
        #region Properties
        /// <summary>
        /// UpdateTarget nulls both mob and player before the monster or player routine assigns one,
        /// so after it at most one of them is non-null.
        /// </summary>
        public MonsterObject mob;
        public PlayerObject player;
        public MirLabel TargetName, TargetLevel; //Row 1
        /// <summary>
        /// Holds the health label made during the last AfterDraw, so the next BeforeDraw or
        /// AfterDraw can dispose it instead of piling up child labels.
        /// </summary>
        public List<MirLabel> TargetHealth = new List<MirLabel>(); //OtherLabels
        public MirImageControl TargetImage;
        public MirButton CloseButton;
        /// <summary>
        /// Icons created by AddPoisonIcon and parented to this panel; ClearPoisonEffects disposes
        /// and empties them before every rebuild.
        /// </summary>
        public List<MirImageControl> Poisons = new List<MirImageControl>();
        public long ExpireTime = 0;
        #endregion

        /// <summary>
        /// Shortens large numbers for the health text. Below 10000 the value is shown with group
        /// separators, 9999 as "9,999". Up to 99999 it becomes thousands with one optional decimal,
        /// 12345 as "12.3K". Larger values are integer-divided by 1000 and formatted again with "K"
        /// appended, 123456 as "123K" and 5000000 as "5,000K".
        /// </summary>
        private string FormatNumber(uint num)
        {
            if (num < 10000) return num.ToString("#,0");
            else if (num < 100000)
            {
                return ((num / 1000d).ToString("0.#") + "K");
            }
            else return (FormatNumber(num / 1000) + "K");
        }

        /// <summary>
        /// Rebuilds the icon row from scratch, so calling it several times for one target gives one
        /// set of icons, not duplicates. The row starts at (80, 70) within the panel. The monster
        /// is checked first; the player is used only when there is no monster or the monster has no
        /// flags set.
        /// </summary>
        public void DrawPoisonEffects()
        {
            ClearPoisonEffects();
            int x = 80;
            int y = 70;
            byte poisonCount = 0;

            // Casting to ushort tests whether any poison flag at all is set.
            if (mob != null && (ushort)mob.Poison != 0)
            {
                AddPoisonIcon(mob.Poison, x, y, ref poisonCount);
            }
            else if (player != null && (ushort)player.Poison != 0)
            {
                AddPoisonIcon(player.Poison, x, y, ref poisonCount);
            }
        }

        /// <summary>
        /// Checks each flag in a fixed order, and every flag present takes the next slot 15 pixels
        /// to the right. For Green plus Stun, Green lands at x 80 and Stun at x 95. poisonCount is
        /// passed by ref, so the caller's counter ends up holding the total.
        /// </summary>
        private void AddPoisonIcon(PoisonType poison, int startX, int startY, ref byte poisonCount)
        {
            if (poison.HasFlag(PoisonType.Green))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 140,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                // Incremented only after the icon is placed, so the first icon sits at startX
                // itself.
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Red))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 139,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Stun))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 141,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Slow))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 144,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Frozen))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 144,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Bleeding))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 148,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Feared))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 145,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Burning))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 143,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.Paralysis))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 147,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.DelayedExplosion))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 142,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }

            if (poison.HasFlag(PoisonType.SoulRot))
            {
                MirImageControl poisonIcon = new MirImageControl
                {
                    Parent = this,
                    Library = Libraries.PLE,
                    Index = 144,
                    Location = new Point(startX + (poisonCount * 15), startY)
                };
                Poisons.Add(poisonIcon);
                poisonCount++;
            }
        }

        /// <summary>
        /// Builds the panel's background, portrait, name and level children, and registers the draw
        /// handlers that produce the health display.
        /// </summary>
        public TargetDialog()
        {
            Index = 89;
            Library = Libraries.PLE;
            Visible = true;
            // Half the screen width minus 100 keeps the panel near the top centre; on a 1024-wide
            // screen x is 412. UpdateTarget recomputes this every time a target is set.
            Location = new Point((Settings.ScreenWidth / 2) - 100, 10);
            Opacity = 1F;
            NotControl = true;

            // No Index is given here; the portrait image is chosen later by ProcessMobAvatar or
            // ProcessPlayerAvatar.
            TargetImage = new MirImageControl
            {
                NotControl = true,
                Parent = this,
                Visible = true,
                Location = new Point(0, 0),
                Library = Libraries.PLE,
            };

            TargetName = new MirLabel
            {
                BackColour = Color.Transparent,
                OutLine = false,
                ForeColour = Color.White,
                Parent = this,
                NotControl = true,
                Font = GetAgencyFont(8F, System.Drawing.FontStyle.Regular),
                Location = new Point(78, 25),
                AutoSize = true
            };

            // TargetLevel has a fixed size, and its x position is nudged per target depending on
            // how many digits the level has.
            TargetLevel = new MirLabel
            {
                BackColour = Color.Transparent,
                OutLine = false,
                ForeColour = Color.White,
                Parent = this,
                Font = GetAgencyFont(8F, System.Drawing.FontStyle.Regular),
                NotControl = true,
                Location = new Point(20, 50),
                Size = new Size(50, 50),
            };


            // Disposes the label left over from the last AfterDraw, so none survives into the next
            // frame.
            BeforeDraw += (o, e) =>
            {
                for (int i = 0; i < TargetHealth.Count(); i++)
                {
                    TargetHealth[i].Dispose();
                }

                TargetHealth.Clear();
            };
            // Creates one fresh health label each time it fires while the panel is visible. The
            // bar is drawn through the image library in screen coordinates (panel location plus
            // 80, 40), not as a child control.
            AfterDraw += (o, e) =>
            {
                if (Visible)
                {
                    for (int i = 0; i < TargetHealth.Count(); i++)
                    {
                        TargetHealth[i].Dispose();
                    }

                    TargetHealth.Clear();

                    // The label starts hidden and is shown only in the branch that fills in its
                    // text, so with no usable target nothing is rendered.
                    MirLabel OtherTargetLabels;

                    //Row 2
                    //Health
                    OtherTargetLabels = new MirLabel
                    {
                        BackColour = Color.Transparent,
                        OutLine = true,
                        ForeColour = Color.White,
                        Parent = this,
                        NotControl = true,
                        Location = new Point(90, 35),
                        AutoSize = true,
                        Visible = false,
                    };
                    OtherTargetLabels.Visible = false;

                    // A monster whose Health is zero falls through to the player branch. The bar
                    // is a source rectangle 80 pixels wide at full health, scaled by
                    // PercentHealth; at 45 percent it is 36 pixels wide.
                    if (mob != null && mob.Health != 0)
                    {
                        //Draw Health Bar
                        Libraries.Prguse2.Draw(1424, new System.Drawing.Rectangle(0, 0, (int)(80f * mob.PercentHealth / 100f), 60), new Point(Location.X + 80, Location.Y + 40), Color.White, false);

                        // The setting picks between a percentage and a current/maximum pair; the
                        // pair is moved 10 pixels left because its text is longer.
                        if (Settings.ShowTargetPercentage)
                        {
                            OtherTargetLabels.Location = new Point(100, 35);
                            OtherTargetLabels.Visible = true;
                            OtherTargetLabels.Text = mob.PercentHealth.ToString() + "%";
                            OtherTargetLabels.Draw();
                        }
                        else
                        {
                            OtherTargetLabels.Location = new Point(90, 35);
                            OtherTargetLabels.Visible = true;
                            // The current value is worked out from the percentage. With Health
                            // 2500 and PercentHealth 40 it gives 1000, shown as "1,000/2,500".
                            OtherTargetLabels.Text = FormatNumber((uint)(mob.Health * mob.PercentHealth / 100)) + "/" + FormatNumber(mob.Health);
                            OtherTargetLabels.Draw();
                        }
                    }
                    else if (player != null)
                    {
                        // Players always get the percentage form, whatever the
                        // ShowTargetPercentage setting says.
                        Libraries.Prguse2.Draw(1424, new System.Drawing.Rectangle(0, 0, (int)(80f * player.PercentHealth / 100f), 60), new Point(Location.X + 80, Location.Y + 40), Color.White, false);
                        OtherTargetLabels.Location = new Point(100, 35);
                        OtherTargetLabels.Visible = true;
                        OtherTargetLabels.Text = player.PercentHealth.ToString() + "%";
                        OtherTargetLabels.Draw();
                    }

                    // Stored even when it was never made visible, so the next handler run still
                    // disposes it.
                    TargetHealth.Add(OtherTargetLabels);
                }
            };
        }

        /// <summary>
        /// Poison icons are cleared and both references reset before the new target is processed,
        /// so nothing from the previous target carries over.
        /// </summary>
        public void UpdateTarget(MapObject target)
        {
            ClearPoisonEffects();
            mob = null;
            player = null;

            // A null target hides the panel, and Hide also clears mob and player.
            if (target == null) Hide();
            else
            {
                if (target.Race == ObjectType.Monster)
                {
                    ProcessMobAvatar(target);
                }
                else if (target.Race == ObjectType.Player)
                {
                    ProcessPlayerAvatar(target);
                }
                // Moves the panel down to y 60 while the instance interface is shown, so the two
                // do not overlap at the top.
                if (GameScene.Scene.InstanceInterfaceDialog.Visible)
                    Location = new Point((Settings.ScreenWidth / 2) - 100, 60);
                else
                    Location = new Point((Settings.ScreenWidth / 2) - 100, 10);
                // Called again after the avatar routine has already built icons; because it clears
                // first, the result is still a single set.
                DrawPoisonEffects();
            }
        }

        /// <summary>
        /// Disposes each icon before clearing the list, so no orphaned child controls stay attached
        /// to the panel.
        /// </summary>
        private void ClearPoisonEffects()
        {
            foreach (MirImageControl poison in Poisons)
                poison.Dispose();
            Poisons.Clear();
        }

        /// <summary>
        /// Does nothing unless given a monster. The name is always updated, but the level text and
        /// portrait change only for a living monster. A dead one keeps whatever level and image the
        /// panel showed before.
        /// </summary>
        public void ProcessMobAvatar(MapObject mon)
        {
            if (mon == null || mon.Race != ObjectType.Monster) return;


            if (mon.Race == ObjectType.Monster) mob = (MonsterObject)mon;

            TargetName.Text = mon.Name;
            TargetName.Visible = true;
            if (mob != null && !mob.Dead)
            {
                TargetLevel.Text = mob.MobLevel.ToString();
                TargetLevel.Visible = true;
                TargetLevel.ForeColour = mob.NameColour;
                // Levels with two or more digits move 3 pixels left.
                if (TargetLevel.Text.Length >= 2)
                {
                    TargetLevel.Location = new Point(17, 50);
                }
                else TargetLevel.Location = new Point(20, 50);
                TargetImage.Parent = this;
                TargetImage.Visible = true;
                // The hover hint uses Level while the visible label uses MobLevel.
                TargetImage.Hint = "Level:" + mob.Level.ToString();
                // Bosses always get 124. Otherwise the icon depends on the level gap to the user:
                // 10 or more above gives 125, and 10 or more below gives 126. Anything closer
                // gives 127. For a level-30 user, a level-42 monster gets 125 and a level-35 one
                // gets 127.
                if (mob.IsBoss)
                {
                    TargetImage.Index = 124;
                }
                else if (mob.Level > GameScene.User.Level)
                {
                    if (mob.Level - GameScene.User.Level >= 10) TargetImage.Index = 125;//++
                    else TargetImage.Index = 127;//+
                }
                else
                {
                    if (GameScene.User.Level - mob.Level >= 10) TargetImage.Index = 126;//--
                    else TargetImage.Index = 127;//-
                }
            }
            
            DrawPoisonEffects();
        }
        /// <summary>
        /// Mirrors ProcessMobAvatar for players: the name is always set, while the level, hint and
        /// class and gender portrait are set only for a living player.
        /// </summary>
        public void ProcessPlayerAvatar(MapObject tar)
        {
            if (tar == null || tar.Race != ObjectType.Player) return;

            if (tar.Race == ObjectType.Player) player = (PlayerObject)tar;
            
            TargetName.Text = tar.Name;
            TargetName.Visible = true;

            if (player != null && !player.Dead)
            {
                TargetLevel.Text = player.Level.ToString();
                TargetLevel.Visible = true;
                TargetImage.Parent = this;
                TargetImage.Visible = true;
                TargetImage.Hint = "Level:" + player.Level.ToString();
                if (TargetLevel.Text.Length >= 2)
                {
                    TargetLevel.Location = new Point(17, 50);
                }
                else TargetLevel.Location = new Point(20, 50);
                // 91 is kept for any class not matched below.
                int ImageIndex = 91;

                if (player.Class == MirClass.Warrior)
                {
                    if (player.Gender == MirGender.Male) ImageIndex = 94;
                    else ImageIndex = 93;
                }
                else
                if (player.Class == MirClass.Wizard || player.Class == MirClass.Necromancer)
                {
                    if (player.Gender == MirGender.Male) ImageIndex = 96;
                    else ImageIndex = 95;
                }
                else
                if (player.Class == MirClass.Taoist)
                {
                    if (player.Gender == MirGender.Male) ImageIndex = 92;
                    else ImageIndex = 91;
                }
                else
                if (player.Class == MirClass.Assassin)
                {
                    if (player.Gender == MirGender.Male) ImageIndex = 122;
                    else ImageIndex = 123;
                }

                TargetImage.Index = ImageIndex;
            }
            
            DrawPoisonEffects();
        }

        /// <summary>
        /// Only makes the panel visible; it does not set a target, so AfterDraw draws an empty
        /// label until mob or player is assigned.
        /// </summary>
        public void Show()
        {
            if (!Visible)
            {
                Visible = true;
            }
        }

        /// <summary>
        /// Clearing both references, not just hiding, keeps later draws and DrawPoisonEffects from
        /// reading a stale target.
        /// </summary>
        public void Hide()
        {
            if (Visible) Visible = false;
            mob = null;
            player = null;
        }
    }
}
