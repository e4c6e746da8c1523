/*
 * Shows the tracked achievements as an outlined heading plus a name and optional progress line per
 * entry, placed under the menu dialog. TrackedAchievementIds holds the tracked indexes in tracking
 * order, and AchievementDialog reads it to sort those rows first. Adding, removing or pruning
 * entries rebuilds the labels through DisplayAchievements, writes the list into
 * Settings.TrackedAchievements and saves it per character; a local add and each removal also send
 * a SetAchievementTracking packet. Entries are checked against GameScene.AchievementRows and
 * AchievementDialog.CanTrackAchievement, so unknown, completed or Special achievements are
 * dropped.
 */
using Client.MirControls;
using Client.MirGraphics;
using Client.MirNetwork;
using ClientPackets;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.MirScenes.Dialogs
{
    public sealed class AchievementTrackingDialog : MirImageControl
    {
        public const int MaxTracked = 5;

        /// <summary>Block X center of tracked text, relative to the control.</summary>
        private const int ContentCenterX = -60;
        private const int ContentMinWidth = 120;
        /// <summary>Y of the "Achievement Progress:" heading relative to control top.</summary>
        private const int HeadingY = 18;
        /// <summary>Y of the first tracked entry name; that entry's progress
        /// line sits at EntryStartY + 15.</summary>
        private const int EntryStartY = 36;
        /// <summary>Fixed vertical distance below the menu dialog.</summary>
        private const int BelowMenuOffset = 192;
        private const int DefaultAnchorXFromRight = 45;

        /// <summary>
        /// Order matters: it is the display order here, the sort order in AchievementDialog, and
        /// the order written to the settings slots.
        /// </summary>
        public List<int> TrackedAchievementIds = new List<int>();
        private readonly List<MirLabel> _lines = new List<MirLabel>();

        /// <summary>
        /// Point sizes scaled by the screen DPI: at 96 DPI these give 8.25 and 9 points.
        /// </summary>
        public Font AchievementFont = new Font(Settings.FontName, 792F / CMain.Graphics.DpiX);
        public Font HeadingFont = new Font(Settings.FontName, 864F / CMain.Graphics.DpiX, FontStyle.Bold);

        public AchievementTrackingDialog()
        {
            Movable = true;
            Location = GetDefaultLocation();
            Sort = false;
        }

        /// <summary>
        /// Snaps the panel to 192 pixels below the menu dialog's top-left, or to the default anchor
        /// when there is no menu, so a drag is undone on the next call; Location is only assigned
        /// when it differs.
        /// </summary>
        public void Process()
        {
            Point target = GetDefaultLocation();
            MenuDialog menu = GameScene.Scene?.MenuDialog;
            if (menu != null)
                target = new Point(menu.Location.X, menu.Location.Y + BelowMenuOffset);

            if (Location != target)
                Location = target;
        }

        private static Point GetDefaultLocation()
        {
            return new Point(Settings.ScreenWidth - DefaultAnchorXFromRight, 442);
        }

        public bool IsTracked(int index) => TrackedAchievementIds.Contains(index);

        /// <summary>
        /// Rejects an index that is already tracked, a full list of five, an unknown row or a row
        /// CanTrackAchievement refuses, and returns whether it was added. When persist is set, an
        /// add from the server only saves settings, while a local add also tells the server.
        /// </summary>
        public bool AddAchievement(int index, bool persist = true, bool fromServer = false)
        {
            if (IsTracked(index) || TrackedAchievementIds.Count >= 5) return false;

            ClientAchievementRow row = FindRow(index);
            if (row == null || !AchievementDialog.CanTrackAchievement(row)) return false;

            TrackedAchievementIds.Add(index);
            DisplayAchievements();

            if (persist)
            {
                if (fromServer)
                    UpdateTrackedAchievements();
                else
                    UpdateTrackedAchievements(index, true);
            }

            // Tracked entries sort first, so jump the achievement panel to page 1.
            AchievementDialog achDialog = GameScene.Scene?.AchievementDialog;
            achDialog?.GoToFirstPage();
            achDialog?.RefreshInterface();
            return true;
        }

        /// <summary>
        /// Does nothing when the index was not tracked; otherwise it redraws, saves and sends an
        /// untrack packet.
        /// </summary>
        public void RemoveAchievement(int index)
        {
            if (!TrackedAchievementIds.Remove(index)) return;
            DisplayAchievements();
            UpdateTrackedAchievements(index, false);
            GameScene.Scene?.AchievementDialog?.RefreshInterface();
        }

        /// <summary>
        /// Rebuilds the list from the saved slots, skipping negative entries, duplicates, and rows
        /// that are missing or untrackable; with no loaded rows every entry is skipped.
        /// </summary>
        public void LoadFromSettings()
        {
            TrackedAchievementIds.Clear();
            for (int i = 0; i < Settings.TrackedAchievements.Length; i++)
            {
                int trackedIndex = Settings.TrackedAchievements[i];
                if (trackedIndex < 0 || IsTracked(trackedIndex)) continue;
                ClientAchievementRow row = FindRow(trackedIndex);
                if (row == null || !AchievementDialog.CanTrackAchievement(row)) continue;
                TrackedAchievementIds.Add(trackedIndex);
            }

            DisplayAchievements();
        }

        /// <summary>
        /// Does nothing without a loaded list, so entries are not lost before rows arrive. It drops
        /// entries that are now invalid, then appends valid saved ones not yet present; unlike
        /// LoadFromSettings it neither redraws nor saves.
        /// </summary>
        public void RestoreTrackedAchievements()
        {
            if (GameScene.AchievementRows == null) return;

            // Walks backwards so that RemoveAt does not shift entries still to be checked.
            for (int i = TrackedAchievementIds.Count - 1; i >= 0; i--)
            {
                ClientAchievementRow row = FindRow(TrackedAchievementIds[i]);
                if (row == null || !AchievementDialog.CanTrackAchievement(row))
                    TrackedAchievementIds.RemoveAt(i);
            }

            foreach (int index in Settings.TrackedAchievements)
            {
                if (index < 0 || IsTracked(index)) continue;
                ClientAchievementRow row = FindRow(index);
                if (row == null || !AchievementDialog.CanTrackAchievement(row)) continue;
                TrackedAchievementIds.Add(index);
            }
        }

        /// <summary>
        /// Drops invalid entries and, only if any were removed, redraws, saves the settings without
        /// sending a packet and refreshes the achievement window's order.
        /// </summary>
        public void PruneInvalidTracks()
        {
            bool removed = false;
            for (int i = TrackedAchievementIds.Count - 1; i >= 0; i--)
            {
                ClientAchievementRow row = FindRow(TrackedAchievementIds[i]);
                if (row == null || !AchievementDialog.CanTrackAchievement(row))
                {
                    TrackedAchievementIds.RemoveAt(i);
                    removed = true;
                }
            }

            if (!removed) return;

            DisplayAchievements();
            UpdateTrackedAchievements();
            GameScene.Scene?.AchievementDialog?.RefreshInterface();
        }

        /// <summary>
        /// A tracked achievement that completes is untracked, which also notifies the server; any
        /// other update to a tracked one only redraws its progress.
        /// </summary>
        public void OnAchievementUpdated(ClientAchievementRow row)
        {
            if (row == null) return;

            if (row.Completed && IsTracked(row.Index))
                RemoveAchievement(row.Index);
            else if (IsTracked(row.Index))
                DisplayAchievements();
        }

        /// <summary>
        /// With the default arguments it only saves. Settings slots beyond the tracked count are
        /// set to -1, so two tracked ids in five slots give [a, b, -1, -1, -1]. Saving needs a
        /// logged-in user, and a packet is sent only with a non-negative index and an explicit
        /// track flag.
        /// </summary>
        public void UpdateTrackedAchievements(int achievementIndex = -1, bool? track = null)
        {
            for (int i = 0; i < Settings.TrackedAchievements.Length; i++)
                Settings.TrackedAchievements[i] = i < TrackedAchievementIds.Count
                    ? TrackedAchievementIds[i]
                    : -1;

            if (GameScene.User != null)
                Settings.SaveTrackedAchievements(GameScene.User.Name);

            if (achievementIndex >= 0 && track.HasValue)
                Network.Enqueue(new ClientPackets.SetAchievementTracking
                {
                    AchievementIndex = achievementIndex,
                    Track = track.Value
                });
        }

        /// <summary>
        /// Old labels are disposed before rebuilding, and the panel hides when nothing is tracked.
        /// </summary>
        public void DisplayAchievements()
        {
            foreach (MirLabel line in _lines)
                line.Dispose();
            _lines.Clear();

            if (TrackedAchievementIds.Count == 0)
            {
                Hide();
                return;
            }

            List<(string text, Font font, Color colour, int y)> lines = new List<(string, Font, Color, int)>();
            lines.Add(("Achievement Progress:", HeadingFont, Color.Gold, HeadingY));

            int yLocation = 0;
            // Iterates over a copy because invalid ids are removed from the list during the loop;
            // these removals are not saved to settings.
            foreach (int trackedAchievement in TrackedAchievementIds.ToList())
            {
                ClientAchievementRow row = FindRow(trackedAchievement);
                if (row == null || !AchievementDialog.CanTrackAchievement(row))
                {
                    TrackedAchievementIds.Remove(trackedAchievement);
                    continue;
                }

                string displayName = AchievementDialog.IsHiddenSpecialAchievement(row)
                    ? "???????"
                    : row.Name;
                // Each entry takes 45 pixels: the name at 36 + y and the optional progress 15
                // below it, so the second name sits at 81.
                lines.Add((displayName, AchievementFont, Color.LimeGreen, EntryStartY + yLocation));
                yLocation += 15;

                if (row.ShowProgress && row.RequiredProgress > 0)
                {
                    lines.Add(($"{row.CurrentProgress}/{row.RequiredProgress}", AchievementFont, Color.White, EntryStartY + yLocation));
                }

                yLocation += 30;
            }

            // Only the heading remains when every entry was dropped, so the panel hides.
            if (lines.Count <= 1)
            {
                Hide();
                return;
            }

            // All lines share one width of at least 120, so they centre on the same axis. leftX
            // puts that axis at ContentCenterX; for example, a width of 120 gives leftX -120, left
            // of the control's origin.
            int blockWidth = ContentMinWidth;
            for (int i = 0; i < lines.Count; i++)
                blockWidth = Math.Max(blockWidth, MeasureLineWidth(lines[i].text, lines[i].font));

            int leftX = ContentCenterX - (blockWidth / 2);
            for (int i = 0; i < lines.Count; i++)
            {
                (string text, Font font, Color colour, int y) = lines[i];
                _lines.Add(CreateCenteredLine(text, font, colour, leftX, blockWidth, y));
            }

            Show();
        }

        /// <summary>
        /// Empty text measures 0; otherwise 2 pixels of padding are added to the measured width.
        /// </summary>
        private static int MeasureLineWidth(string text, Font font)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            return TextRenderer.MeasureText(CMain.Graphics, text, font).Width + 2;
        }

        private static int MeasureLineHeight(string text, Font font)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            return TextRenderer.MeasureText(CMain.Graphics, text, font).Height + 2;
        }

        private MirLabel CreateCenteredLine(string text, Font font, Color colour, int leftX, int blockWidth, int y)
        {
            return new MirLabel
            {
                Text = text,
                AutoSize = false,
                Size = new Size(blockWidth, MeasureLineHeight(text, font)),
                DrawFormat = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter,
                BackColour = Color.Transparent,
                Font = font,
                ForeColour = colour,
                Location = new Point(leftX, y),
                OutLine = true,
                Parent = this,
                Visible = true
            };
        }

        public void Hide()
        {
            if (!Visible) return;
            Visible = false;
        }

        public void Show()
        {
            if (Visible) return;
            Visible = true;
        }

        /// <summary>
        /// Linear search by Index in the shared list; returns null when the list is not loaded or
        /// the index is absent.
        /// </summary>
        private static ClientAchievementRow FindRow(int index)
        {
            if (GameScene.AchievementRows == null) return null;
            for (int i = 0; i < GameScene.AchievementRows.Count; i++)
            {
                if (GameScene.AchievementRows[i].Index == index)
                    return GameScene.AchievementRows[i];
            }
            return null;
        }
    }
}
