/*
 * Loads the hall-of-fame table for the current board size from application settings, keeps it
 * ordered as new results are inserted, and handles the menu items for options, speed, level, game
 * mode and background. Almost every menu handler sets its own menu check marks, writes the
 * matching value into Properties.Settings.Default and calls Save, so each choice persists at once.
 * The hall of fame lives in the static MainWindow.highscore array: ReadHighScores fills it from
 * one of five groups of ten settings keys and returns how many leading entries are filled, while
 * InsertHighscore places a new entry into the first HsCount slots and moves it up using GetScore.
 * The four game-mode handlers share one pattern: they refuse to act when Noway() is true, switch
 * the mode flags and buttons, save the mode, and deal a new game when the current board cannot be
 * kept.
 */
namespace Shisen {
    using System;
    using System.Drawing;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Text;
    using System.Windows.Threading;
    using System.Windows.Interop;


    /// <summary>
    /// Reading the hall of fame, and the option, mode and background items.
    /// </summary>
    public partial class MainWindow : System.Windows.Window {
        /// <summary>
        /// Copies ten hall-of-fame entries (name, seconds, mode, date) from settings into
        /// MainWindow.highscore[0..9] and returns how many leading entries count as filled. The
        /// array must already hold at least ten elements. The result is a count from 0 to 10, not
        /// an index.
        /// </summary>
        public int ReadHighScores () {
            int anz = 0;
            // Properties.Settings.Default.size selects which group of settings keys is read. A
            // value outside 1 to 5 matches no case, so the array keeps whatever it held before,
            // and the count below is taken over those old entries.
            switch (Properties.Settings.Default.size) {
                // Every case has the same shape. It assigns the same ten slots field by field from
                // its own key group, here the Hs14 keys, so adding a size means adding a whole
                // block with forty keys.
                case (1):
                    MainWindow.highscore[0].name = Properties.Settings.Default.Hs14Name0;
                    MainWindow.highscore[1].name = Properties.Settings.Default.Hs14Name1;
                    MainWindow.highscore[2].name = Properties.Settings.Default.Hs14Name2;
                    MainWindow.highscore[3].name = Properties.Settings.Default.Hs14Name3;
                    MainWindow.highscore[4].name = Properties.Settings.Default.Hs14Name4;
                    MainWindow.highscore[5].name = Properties.Settings.Default.Hs14Name5;
                    MainWindow.highscore[6].name = Properties.Settings.Default.Hs14Name6;
                    MainWindow.highscore[7].name = Properties.Settings.Default.Hs14Name7;
                    MainWindow.highscore[8].name = Properties.Settings.Default.Hs14Name8;
                    MainWindow.highscore[9].name = Properties.Settings.Default.Hs14Name9;

                    MainWindow.highscore[0].seconds = Properties.Settings.Default.Hs14Second0;
                    MainWindow.highscore[1].seconds = Properties.Settings.Default.Hs14Second1;
                    MainWindow.highscore[2].seconds = Properties.Settings.Default.Hs14Second2;
                    MainWindow.highscore[3].seconds = Properties.Settings.Default.Hs14Second3;
                    MainWindow.highscore[4].seconds = Properties.Settings.Default.Hs14Second4;
                    MainWindow.highscore[5].seconds = Properties.Settings.Default.Hs14Second5;
                    MainWindow.highscore[6].seconds = Properties.Settings.Default.Hs14Second6;
                    MainWindow.highscore[7].seconds = Properties.Settings.Default.Hs14Second7;
                    MainWindow.highscore[8].seconds = Properties.Settings.Default.Hs14Second8;
                    MainWindow.highscore[9].seconds = Properties.Settings.Default.Hs14Second9;

                    MainWindow.highscore[0].mode = Properties.Settings.Default.Hs14mode0;
                    MainWindow.highscore[1].mode = Properties.Settings.Default.Hs14mode1;
                    MainWindow.highscore[2].mode = Properties.Settings.Default.Hs14mode2;
                    MainWindow.highscore[3].mode = Properties.Settings.Default.Hs14mode3;
                    MainWindow.highscore[4].mode = Properties.Settings.Default.Hs14mode4;
                    MainWindow.highscore[5].mode = Properties.Settings.Default.Hs14mode5;
                    MainWindow.highscore[6].mode = Properties.Settings.Default.Hs14mode6;
                    MainWindow.highscore[7].mode = Properties.Settings.Default.Hs14mode7;
                    MainWindow.highscore[8].mode = Properties.Settings.Default.Hs14mode8;
                    MainWindow.highscore[9].mode = Properties.Settings.Default.Hs14mode9;

                    MainWindow.highscore[0].date = Properties.Settings.Default.Hs14Date0;
                    MainWindow.highscore[1].date = Properties.Settings.Default.Hs14Date1;
                    MainWindow.highscore[2].date = Properties.Settings.Default.Hs14Date2;
                    MainWindow.highscore[3].date = Properties.Settings.Default.Hs14Date3;
                    MainWindow.highscore[4].date = Properties.Settings.Default.Hs14Date4;
                    MainWindow.highscore[5].date = Properties.Settings.Default.Hs14Date5;
                    MainWindow.highscore[6].date = Properties.Settings.Default.Hs14Date6;
                    MainWindow.highscore[7].date = Properties.Settings.Default.Hs14Date7;
                    MainWindow.highscore[8].date = Properties.Settings.Default.Hs14Date8;
                    MainWindow.highscore[9].date = Properties.Settings.Default.Hs14Date9;
                    break;

                // Same ten-slot copy as case 1, taken from the Hs18 keys.
                case (2):
                    MainWindow.highscore[0].name = Properties.Settings.Default.Hs18Name0;
                    MainWindow.highscore[1].name = Properties.Settings.Default.Hs18Name1;
                    MainWindow.highscore[2].name = Properties.Settings.Default.Hs18Name2;
                    MainWindow.highscore[3].name = Properties.Settings.Default.Hs18Name3;
                    MainWindow.highscore[4].name = Properties.Settings.Default.Hs18Name4;
                    MainWindow.highscore[5].name = Properties.Settings.Default.Hs18Name5;
                    MainWindow.highscore[6].name = Properties.Settings.Default.Hs18Name6;
                    MainWindow.highscore[7].name = Properties.Settings.Default.Hs18Name7;
                    MainWindow.highscore[8].name = Properties.Settings.Default.Hs18Name8;
                    MainWindow.highscore[9].name = Properties.Settings.Default.Hs18Name9;

                    MainWindow.highscore[0].seconds = Properties.Settings.Default.Hs18Second0;
                    MainWindow.highscore[1].seconds = Properties.Settings.Default.Hs18Second1;
                    MainWindow.highscore[2].seconds = Properties.Settings.Default.Hs18Second2;
                    MainWindow.highscore[3].seconds = Properties.Settings.Default.Hs18Second3;
                    MainWindow.highscore[4].seconds = Properties.Settings.Default.Hs18Second4;
                    MainWindow.highscore[5].seconds = Properties.Settings.Default.Hs18Second5;
                    MainWindow.highscore[6].seconds = Properties.Settings.Default.Hs18Second6;
                    MainWindow.highscore[7].seconds = Properties.Settings.Default.Hs18Second7;
                    MainWindow.highscore[8].seconds = Properties.Settings.Default.Hs18Second8;
                    MainWindow.highscore[9].seconds = Properties.Settings.Default.Hs18Second9;

                    MainWindow.highscore[0].mode = Properties.Settings.Default.Hs18mode0;
                    MainWindow.highscore[1].mode = Properties.Settings.Default.Hs18mode1;
                    MainWindow.highscore[2].mode = Properties.Settings.Default.Hs18mode2;
                    MainWindow.highscore[3].mode = Properties.Settings.Default.Hs18mode3;
                    MainWindow.highscore[4].mode = Properties.Settings.Default.Hs18mode4;
                    MainWindow.highscore[5].mode = Properties.Settings.Default.Hs18mode5;
                    MainWindow.highscore[6].mode = Properties.Settings.Default.Hs18mode6;
                    MainWindow.highscore[7].mode = Properties.Settings.Default.Hs18mode7;
                    MainWindow.highscore[8].mode = Properties.Settings.Default.Hs18mode8;
                    MainWindow.highscore[9].mode = Properties.Settings.Default.Hs18mode9;

                    MainWindow.highscore[0].date = Properties.Settings.Default.Hs18Date0;
                    MainWindow.highscore[1].date = Properties.Settings.Default.Hs18Date1;
                    MainWindow.highscore[2].date = Properties.Settings.Default.Hs18Date2;
                    MainWindow.highscore[3].date = Properties.Settings.Default.Hs18Date3;
                    MainWindow.highscore[4].date = Properties.Settings.Default.Hs18Date4;
                    MainWindow.highscore[5].date = Properties.Settings.Default.Hs18Date5;
                    MainWindow.highscore[6].date = Properties.Settings.Default.Hs18Date6;
                    MainWindow.highscore[7].date = Properties.Settings.Default.Hs18Date7;
                    MainWindow.highscore[8].date = Properties.Settings.Default.Hs18Date8;
                    MainWindow.highscore[9].date = Properties.Settings.Default.Hs18Date9;
                    break;

                // Same ten-slot copy, taken from the Hs24 keys.
                case (3):
                    MainWindow.highscore[0].name = Properties.Settings.Default.Hs24Name0;
                    MainWindow.highscore[1].name = Properties.Settings.Default.Hs24Name1;
                    MainWindow.highscore[2].name = Properties.Settings.Default.Hs24Name2;
                    MainWindow.highscore[3].name = Properties.Settings.Default.Hs24Name3;
                    MainWindow.highscore[4].name = Properties.Settings.Default.Hs24Name4;
                    MainWindow.highscore[5].name = Properties.Settings.Default.Hs24Name5;
                    MainWindow.highscore[6].name = Properties.Settings.Default.Hs24Name6;
                    MainWindow.highscore[7].name = Properties.Settings.Default.Hs24Name7;
                    MainWindow.highscore[8].name = Properties.Settings.Default.Hs24Name8;
                    MainWindow.highscore[9].name = Properties.Settings.Default.Hs24Name9;

                    MainWindow.highscore[0].seconds = Properties.Settings.Default.Hs24Second0;
                    MainWindow.highscore[1].seconds = Properties.Settings.Default.Hs24Second1;
                    MainWindow.highscore[2].seconds = Properties.Settings.Default.Hs24Second2;
                    MainWindow.highscore[3].seconds = Properties.Settings.Default.Hs24Second3;
                    MainWindow.highscore[4].seconds = Properties.Settings.Default.Hs24Second4;
                    MainWindow.highscore[5].seconds = Properties.Settings.Default.Hs24Second5;
                    MainWindow.highscore[6].seconds = Properties.Settings.Default.Hs24Second6;
                    MainWindow.highscore[7].seconds = Properties.Settings.Default.Hs24Second7;
                    MainWindow.highscore[8].seconds = Properties.Settings.Default.Hs24Second8;
                    MainWindow.highscore[9].seconds = Properties.Settings.Default.Hs24Second9;

                    MainWindow.highscore[0].mode = Properties.Settings.Default.Hs24mode0;
                    MainWindow.highscore[1].mode = Properties.Settings.Default.Hs24mode1;
                    MainWindow.highscore[2].mode = Properties.Settings.Default.Hs24mode2;
                    MainWindow.highscore[3].mode = Properties.Settings.Default.Hs24mode3;
                    MainWindow.highscore[4].mode = Properties.Settings.Default.Hs24mode4;
                    MainWindow.highscore[5].mode = Properties.Settings.Default.Hs24mode5;
                    MainWindow.highscore[6].mode = Properties.Settings.Default.Hs24mode6;
                    MainWindow.highscore[7].mode = Properties.Settings.Default.Hs24mode7;
                    MainWindow.highscore[8].mode = Properties.Settings.Default.Hs24mode8;
                    MainWindow.highscore[9].mode = Properties.Settings.Default.Hs24mode9;

                    MainWindow.highscore[0].date = Properties.Settings.Default.Hs24Date0;
                    MainWindow.highscore[1].date = Properties.Settings.Default.Hs24Date1;
                    MainWindow.highscore[2].date = Properties.Settings.Default.Hs24Date2;
                    MainWindow.highscore[3].date = Properties.Settings.Default.Hs24Date3;
                    MainWindow.highscore[4].date = Properties.Settings.Default.Hs24Date4;
                    MainWindow.highscore[5].date = Properties.Settings.Default.Hs24Date5;
                    MainWindow.highscore[6].date = Properties.Settings.Default.Hs24Date6;
                    MainWindow.highscore[7].date = Properties.Settings.Default.Hs24Date7;
                    MainWindow.highscore[8].date = Properties.Settings.Default.Hs24Date8;
                    MainWindow.highscore[9].date = Properties.Settings.Default.Hs24Date9;
                    break;

                // Same ten-slot copy, taken from the Hs26 keys.
                case (4):
                    MainWindow.highscore[0].name = Properties.Settings.Default.Hs26Name0;
                    MainWindow.highscore[1].name = Properties.Settings.Default.Hs26Name1;
                    MainWindow.highscore[2].name = Properties.Settings.Default.Hs26Name2;
                    MainWindow.highscore[3].name = Properties.Settings.Default.Hs26Name3;
                    MainWindow.highscore[4].name = Properties.Settings.Default.Hs26Name4;
                    MainWindow.highscore[5].name = Properties.Settings.Default.Hs26Name5;
                    MainWindow.highscore[6].name = Properties.Settings.Default.Hs26Name6;
                    MainWindow.highscore[7].name = Properties.Settings.Default.Hs26Name7;
                    MainWindow.highscore[8].name = Properties.Settings.Default.Hs26Name8;
                    MainWindow.highscore[9].name = Properties.Settings.Default.Hs26Name9;

                    MainWindow.highscore[0].seconds = Properties.Settings.Default.Hs26Second0;
                    MainWindow.highscore[1].seconds = Properties.Settings.Default.Hs26Second1;
                    MainWindow.highscore[2].seconds = Properties.Settings.Default.Hs26Second2;
                    MainWindow.highscore[3].seconds = Properties.Settings.Default.Hs26Second3;
                    MainWindow.highscore[4].seconds = Properties.Settings.Default.Hs26Second4;
                    MainWindow.highscore[5].seconds = Properties.Settings.Default.Hs26Second5;
                    MainWindow.highscore[6].seconds = Properties.Settings.Default.Hs26Second6;
                    MainWindow.highscore[7].seconds = Properties.Settings.Default.Hs26Second7;
                    MainWindow.highscore[8].seconds = Properties.Settings.Default.Hs26Second8;
                    MainWindow.highscore[9].seconds = Properties.Settings.Default.Hs26Second9;

                    MainWindow.highscore[0].mode = Properties.Settings.Default.Hs26mode0;
                    MainWindow.highscore[1].mode = Properties.Settings.Default.Hs26mode1;
                    MainWindow.highscore[2].mode = Properties.Settings.Default.Hs26mode2;
                    MainWindow.highscore[3].mode = Properties.Settings.Default.Hs26mode3;
                    MainWindow.highscore[4].mode = Properties.Settings.Default.Hs26mode4;
                    MainWindow.highscore[5].mode = Properties.Settings.Default.Hs26mode5;
                    MainWindow.highscore[6].mode = Properties.Settings.Default.Hs26mode6;
                    MainWindow.highscore[7].mode = Properties.Settings.Default.Hs26mode7;
                    MainWindow.highscore[8].mode = Properties.Settings.Default.Hs26mode8;
                    MainWindow.highscore[9].mode = Properties.Settings.Default.Hs26mode9;

                    MainWindow.highscore[0].date = Properties.Settings.Default.Hs26Date0;
                    MainWindow.highscore[1].date = Properties.Settings.Default.Hs26Date1;
                    MainWindow.highscore[2].date = Properties.Settings.Default.Hs26Date2;
                    MainWindow.highscore[3].date = Properties.Settings.Default.Hs26Date3;
                    MainWindow.highscore[4].date = Properties.Settings.Default.Hs26Date4;
                    MainWindow.highscore[5].date = Properties.Settings.Default.Hs26Date5;
                    MainWindow.highscore[6].date = Properties.Settings.Default.Hs26Date6;
                    MainWindow.highscore[7].date = Properties.Settings.Default.Hs26Date7;
                    MainWindow.highscore[8].date = Properties.Settings.Default.Hs26Date8;
                    MainWindow.highscore[9].date = Properties.Settings.Default.Hs26Date9;
                    break;

                // Same ten-slot copy, taken from the Hs30 keys.
                case (5):
                    MainWindow.highscore[0].name = Properties.Settings.Default.Hs30Name0;
                    MainWindow.highscore[1].name = Properties.Settings.Default.Hs30Name1;
                    MainWindow.highscore[2].name = Properties.Settings.Default.Hs30Name2;
                    MainWindow.highscore[3].name = Properties.Settings.Default.Hs30Name3;
                    MainWindow.highscore[4].name = Properties.Settings.Default.Hs30Name4;
                    MainWindow.highscore[5].name = Properties.Settings.Default.Hs30Name5;
                    MainWindow.highscore[6].name = Properties.Settings.Default.Hs30Name6;
                    MainWindow.highscore[7].name = Properties.Settings.Default.Hs30Name7;
                    MainWindow.highscore[8].name = Properties.Settings.Default.Hs30Name8;
                    MainWindow.highscore[9].name = Properties.Settings.Default.Hs30Name9;

                    MainWindow.highscore[0].seconds = Properties.Settings.Default.Hs30Second0;
                    MainWindow.highscore[1].seconds = Properties.Settings.Default.Hs30Second1;
                    MainWindow.highscore[2].seconds = Properties.Settings.Default.Hs30Second2;
                    MainWindow.highscore[3].seconds = Properties.Settings.Default.Hs30Second3;
                    MainWindow.highscore[4].seconds = Properties.Settings.Default.Hs30Second4;
                    MainWindow.highscore[5].seconds = Properties.Settings.Default.Hs30Second5;
                    MainWindow.highscore[6].seconds = Properties.Settings.Default.Hs30Second6;
                    MainWindow.highscore[7].seconds = Properties.Settings.Default.Hs30Second7;
                    MainWindow.highscore[8].seconds = Properties.Settings.Default.Hs30Second8;
                    MainWindow.highscore[9].seconds = Properties.Settings.Default.Hs30Second9;

                    MainWindow.highscore[0].mode = Properties.Settings.Default.Hs30mode0;
                    MainWindow.highscore[1].mode = Properties.Settings.Default.Hs30mode1;
                    MainWindow.highscore[2].mode = Properties.Settings.Default.Hs30mode2;
                    MainWindow.highscore[3].mode = Properties.Settings.Default.Hs30mode3;
                    MainWindow.highscore[4].mode = Properties.Settings.Default.Hs30mode4;
                    MainWindow.highscore[5].mode = Properties.Settings.Default.Hs30mode5;
                    MainWindow.highscore[6].mode = Properties.Settings.Default.Hs30mode6;
                    MainWindow.highscore[7].mode = Properties.Settings.Default.Hs30mode7;
                    MainWindow.highscore[8].mode = Properties.Settings.Default.Hs30mode8;
                    MainWindow.highscore[9].mode = Properties.Settings.Default.Hs30mode9;

                    MainWindow.highscore[0].date = Properties.Settings.Default.Hs30Date0;
                    MainWindow.highscore[1].date = Properties.Settings.Default.Hs30Date1;
                    MainWindow.highscore[2].date = Properties.Settings.Default.Hs30Date2;
                    MainWindow.highscore[3].date = Properties.Settings.Default.Hs30Date3;
                    MainWindow.highscore[4].date = Properties.Settings.Default.Hs30Date4;
                    MainWindow.highscore[5].date = Properties.Settings.Default.Hs30Date5;
                    MainWindow.highscore[6].date = Properties.Settings.Default.Hs30Date6;
                    MainWindow.highscore[7].date = Properties.Settings.Default.Hs30Date7;
                    MainWindow.highscore[8].date = Properties.Settings.Default.Hs30Date8;
                    MainWindow.highscore[9].date = Properties.Settings.Default.Hs30Date9;
                    break;
            }

            // Counting stops at the first entry whose seconds is zero or negative, so only a run
            // of filled slots from the top counts. For example, with seconds 40, 55, 0, 70 in
            // slots 0 to 3, the result is 2, and slot 3 is ignored even though it is positive.
            for (int i = 0; i < 10; i++) {
                if (MainWindow.highscore[i].seconds <= 0) {
                    break;
                }
                anz++;
            }
            return (anz);
        }

        /// <summary>
        /// Replaces the text of the second status label and returns the text it had before, so a
        /// caller can show a message briefly and later put the old text back.
        /// </summary>
        public string SetStatus2Text (string txt) {
            string oldTXT = toolStripStatusLabel2.Text;
            toolStripStatusLabel2.Text = txt;
            return (oldTXT);
        }
       
        /// <summary>
        /// Same replacement as SetStatus2Text, but the old text is dropped, for callers that do not
        /// need to restore it.
        /// </summary>
        public void SetStatus2Text2(string txt) {
            toolStripStatusLabel2.Text = txt;
        }

        /// <summary>
        /// Flips the stored mouseKeyboard setting, keeping the menu check mark and ShowDisCurs in
        /// step with the new value. The branch tests the stored setting, not the check mark, so the
        /// setting decides the direction of the flip.
        /// </summary>
        void ActivateMouseKeyboardToolStripMenuItem_Click (object sender, System.EventArgs e) {
            if (Shisen.Properties.Settings.Default.mouseKeyboard) { 
                activateMouseKeyboardToolStripMenuItem.IsChecked = false;
                Properties.Settings.Default.mouseKeyboard = false;
                ShowDisCurs(false);
            } else {
                activateMouseKeyboardToolStripMenuItem.IsChecked = true;
                Properties.Settings.Default.mouseKeyboard = true;
                ShowDisCurs(true);
            }
            // Save writes the changed user setting to disk, so the choice survives a restart.
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The five speed handlers work as a radio group: each one checks only its own item and
        /// clears the other four. Each stores speed 1 to 5 and passes SetDelay a value that grows
        /// as the speed gets slower: 125, 250, 500, 750 and 1000.
        /// </summary>
        void VeryFastToolStripMenuItem_Click (object sender, System.EventArgs e) {
            veryFastToolStripMenuItem.IsChecked = true;
            fastToolStripMenuItem.IsChecked = false;
            mediumToolStripMenuItem.IsChecked = false;
            slowToolStripMenuItem.IsChecked = false;
            verySlowToolStripMenuItem.IsChecked = false;
            Properties.Settings.Default.speed = 1;
            SetDelay(125);
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Speed 2, delay 250. The check-mark pattern is the same as the other speed items.
        /// </summary>
        void FastToolStripMenuItem_Click(object sender, System.EventArgs e) {
            veryFastToolStripMenuItem.IsChecked = false;
            fastToolStripMenuItem.IsChecked = true;
            mediumToolStripMenuItem.IsChecked = false;
            slowToolStripMenuItem.IsChecked = false;
            verySlowToolStripMenuItem.IsChecked = false;
            Properties.Settings.Default.speed = 2;
            SetDelay(250);
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Speed 3, delay 500. This is the speed menu's mediumToolStripMenuItem, not the level
        /// menu's mediumToolStripMenuItem1.
        /// </summary>
        void MediumToolStripMenuItem_Click(object sender, System.EventArgs e) {
            veryFastToolStripMenuItem.IsChecked = false;
            fastToolStripMenuItem.IsChecked = false;
            mediumToolStripMenuItem.IsChecked = true;
            slowToolStripMenuItem.IsChecked = false;
            verySlowToolStripMenuItem.IsChecked = false;
            Properties.Settings.Default.speed = 3;
            SetDelay(500);
           Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Speed 4, delay 750.
        /// </summary>
        void SlowToolStripMenuItem_Click(object sender, System.EventArgs e) {
            veryFastToolStripMenuItem.IsChecked = false;
            fastToolStripMenuItem.IsChecked = false;
            mediumToolStripMenuItem.IsChecked = false;
            slowToolStripMenuItem.IsChecked = true;
            verySlowToolStripMenuItem.IsChecked = false;
            Properties.Settings.Default.speed = 4;
            SetDelay(750);
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Speed 5, delay 1000, the largest delay of the group.
        /// </summary>
        void VerySlowToolStripMenuItem_Click(object sender, System.EventArgs e) {
            veryFastToolStripMenuItem.IsChecked = false;
            fastToolStripMenuItem.IsChecked = false;
            mediumToolStripMenuItem.IsChecked = false;
            slowToolStripMenuItem.IsChecked = false;
            verySlowToolStripMenuItem.IsChecked = true;
            Properties.Settings.Default.speed = 5;
            SetDelay(1000);
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// The three level handlers form a radio group that stores level 1, 2 or 3. They only
        /// record the choice and change neither the board nor any timing here.
        /// </summary>
        void EazyToolStripMenuItem_Click(object sender, System.EventArgs e) {
            eazyToolStripMenuItem.IsChecked = true;
            mediumToolStripMenuItem1.IsChecked = false;
            hardToolStripMenuItem.IsChecked = false;
            Properties.Settings.Default.level = 1;
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Level 2. Its menu item is mediumToolStripMenuItem1, so it does not clash with the speed
        /// menu's medium item.
        /// </summary>
        void MediumToolStripMenuItem1_Click(object sender, System.EventArgs e) {
            eazyToolStripMenuItem.IsChecked = false;
            mediumToolStripMenuItem1.IsChecked = true;
            hardToolStripMenuItem.IsChecked = false;
            Shisen.Properties.Settings.Default.level = 2;
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Level 3, the last of the three level choices.
        /// </summary>
        void HardToolStripMenuItem_Click(object sender, System.EventArgs e) {
            eazyToolStripMenuItem.IsChecked = false;
            mediumToolStripMenuItem1.IsChecked = false;
            hardToolStripMenuItem.IsChecked = true;
            Properties.Settings.Default.level = 3;
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Flips the stored unsovableGame setting, with the key spelled as it stands, and mirrors
        /// the new value in the menu check mark. The menu item is checked exactly when the setting
        /// is true.
        /// </summary>
        void DisallowUnsolvableGamesToolStripMenuItem_Click (object sender, System.EventArgs e) {
            if (Shisen.Properties.Settings.Default.unsovableGame == false) {
                disallowUnsolvableGamesToolStripMenuItem.IsChecked = true;
                Properties.Settings.Default.unsovableGame = true;
            } else {
                disallowUnsolvableGamesToolStripMenuItem.IsChecked = false;
                Properties.Settings.Default.unsovableGame = false;
            }
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Flips suppress3D and saves it before calling SwitchCamera, so the new value is already
        /// stored when the camera is switched.
        /// </summary>
        void Suppress3DDisplayToolStripMenuItem_Click (object sender, System.EventArgs e) {
            if (!Shisen.Properties.Settings.Default.suppress3D) {
                suppress3DDisplayToolStripMenuItem.IsChecked = true;
                Properties.Settings.Default.suppress3D = true;
            } else {
                suppress3DDisplayToolStripMenuItem.IsChecked = false;
                Properties.Settings.Default.suppress3D = false;
            }
            Shisen.Properties.Settings.Default.Save();
            SwitchCamera();
        }

        /// <summary>
        /// Flips animatedLinks. The menu check mark and the animation button from SetAnimButton are
        /// both set to the new value before the setting is written.
        /// </summary>
        void AnimatedLinksToolStripMenuItem_Click (object sender, System.EventArgs e) {
            if (!Shisen.Properties.Settings.Default.animatedLinks) {
                animatedLinksToolStripMenuItem.IsChecked = true;
                SetAnimButton(true);
                Properties.Settings.Default.animatedLinks = true;
            } else {
                animatedLinksToolStripMenuItem.IsChecked = false;
                SetAnimButton(false);
                Properties.Settings.Default.animatedLinks = false;
            }
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Flips suppressBeep. Only the setting and the check mark change; nothing else is called
        /// here.
        /// </summary>
        void SuppressbeepToolStripMenuItem_Click (object sender, System.EventArgs e) {
            if (!Properties.Settings.Default.suppressBeep) {
                suppressbeepToolStripMenuItem.IsChecked = true;
                Properties.Settings.Default.suppressBeep = true;
            } else {
                suppressbeepToolStripMenuItem.IsChecked = false;
                Properties.Settings.Default.suppressBeep = false;
            }
            Shisen.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Compares two entries by GetScore only. The test is strict, so an entry with an equal
        /// score is not better; ties leave the older entry above the newer one.
        /// </summary>
        bool IsBetter (HighScore hs, HighScore than) {
            if (GetScore (hs) > GetScore (than)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Puts hs into the hall of fame and returns the index where it ends up, or -1 if it is not
        /// good enough to enter. HsCount is the number of filled slots, at most 10, and is raised
        /// here when a free slot is used. The slots 0 to HsCount-1 are expected to be ordered best
        /// first.
        /// </summary>
        int InsertHighscore (HighScore hs)
        {
            // With an empty table the entry goes straight to slot 0, with no comparison needed.
            if (HsCount == 0) {
                MainWindow.highscore[0] = hs;
                HsCount++;
                return 0;
            }
            int res = 0;
            // Only the current worst entry, the last filled slot, has to be beaten to enter a full
            // table.
            HighScore last = MainWindow.highscore[HsCount - 1];
            // While fewer than ten slots are filled, any entry gets in, even a poor one; it then
            // starts at the bottom and stays there if it beats no one.
            if (IsBetter (hs, last) || HsCount < 10) {
                // In a full table the new entry overwrites slot 9, so the old worst entry is
                // dropped. Otherwise it is appended at HsCount, and the count grows by one.
                if (HsCount == 10) {
                    MainWindow.highscore[9] = hs;
                    res = 9;
                } else {
                    MainWindow.highscore[HsCount] = hs;
                    res = HsCount;
                    HsCount++;
                }
                // Moves the new entry toward the top, one swap at a time, and res follows it.
                // Example: scores 90, 70, 50 with a new 80 at slot 3. At i=3, 80 beats 50, they
                // swap and res becomes 2. At i=2, 80 beats 70, they swap and res becomes 1. At
                // i=1, 80 does not beat 90. The result is 1.
                for (int i = res; i > 0; i--) {
                    if (IsBetter (MainWindow.highscore[i], MainWindow.highscore[i - 1])) {
                        HighScore x = MainWindow.highscore[i];
                        MainWindow.highscore[i] = MainWindow.highscore[i - 1];
                        MainWindow.highscore[i - 1] = x;
                        res = i - 1;
                    }
                }
                return res;
            }
            // Reached only when the table is full and hs does not beat the last entry; the table
            // is left unchanged.
            return -1;
        }

        /// <summary>
        /// Opens the hall-of-fame dialog modally; ShowDialog blocks until the dialog is closed.
        /// focusitem is passed unchanged to the HofDlg constructor.
        /// </summary>
        public void ShowHighscore (int focusitem) {
            HofDlg dlg = new HofDlg (focusitem);
            dlg.ShowDialog ();
        }

        /// <summary>
        /// Shows the playerName dialog modally. This method neither reads nor returns a result from
        /// the dialog.
        /// </summary>
        void GetPlayerName () {
            playerName dlg = new playerName ();
            dlg.ShowDialog ();
        }
        /// <summary>
        /// Lets the user pick an image file and stores only its path in backGrounBitmap; the image
        /// is not loaded or shown here. Returns 0 when a file was chosen and -1 otherwise.
        /// </summary>
        int LoadBackgroundBitmapToolStripMenuItem_Click (object sender, System.EventArgs e) {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog {
                Filter = ShiNLS.GetString (6, ShiNLS.curLanguage) + "|*.JPG;*.TIF;*.PNG|All files (*.*)|*.*",
                Title = ShiNLS.GetString (50, ShiNLS.curLanguage),
                InitialDirectory = Environment.GetFolderPath (Environment.SpecialFolder.MyPictures)
            };
            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as a cancel.
            bool ?result = dlg.ShowDialog ();
            if (result == true) {
                Properties.Settings.Default.backGrounBitmap = dlg.FileName;
                Properties.Settings.Default.Save ();
            }else
                return -1;
            return (0);
        }
        /// <summary>
        /// Switches to normal mode: clears all three mode flags, updates the menu check marks and
        /// mode buttons, and saves GameMode.Normal as an int. When Noway() returns true, the method
        /// leaves before anything is changed.
        /// </summary>
        void NormalToolStripMenuItem_Click (object sender, System.Windows.RoutedEventArgs e) {
            if (Noway ())
                return;
            gravityToolStripMenuItem.IsChecked = false;
            fallModeToolStripMenuItem.IsChecked = false;
            attractionModeToolStripMenuItem.IsChecked = false;
            normalToolStripMenuItem.IsChecked = true;
            gravity_flag = false;
            fall_flag = false;
            attract_flag = false;
            SetStdButton (true);
            SetGravButton (false);
            SetFallButton (false);
            SetAttrButton (false);
            Properties.Settings.Default.gameMode = (int)GameMode.Normal;
            Properties.Settings.Default.Save ();
            // The flags and the saved mode change before this check, so Solvable runs after the
            // switch. The current board stays only while it is an untouched deal that is solvable
            // in the new mode; otherwise a new game is dealt and shown.
            if (CanUndo () || CanRedo () || !Solvable (false)) {
                NewGame ();
                ShowBoard (true);
            }
            // The title is refreshed last, after any new deal, in the stored language.
            SetTitle (Properties.Settings.Default.Language);
        }

        /// <summary>
        /// Gravity mode follows the same steps as normal mode, with only gravity_flag set. The
        /// board is kept or redealt by the same rule as in normal mode, after the new flags are in
        /// place.
        /// </summary>
        void GravityToolStripMenuItem_Click (object sender, System.Windows.RoutedEventArgs e) {
            if (Noway ())
                return;
            gravityToolStripMenuItem.IsChecked = true;
            fallModeToolStripMenuItem.IsChecked = false;
            attractionModeToolStripMenuItem.IsChecked = false;
            normalToolStripMenuItem.IsChecked = false;
            // At most one of the three flags is true at any time; the normal handler clears all
            // three.
            gravity_flag = true; fall_flag = false; attract_flag = false;
            SetStdButton (false);
            SetGravButton (true);
            SetFallButton (false);
            SetAttrButton (false);
            Properties.Settings.Default.gameMode = (int)GameMode.Gravity;
            Properties.Settings.Default.Save ();
            // Same keep-or-redeal test as normal mode. Because it runs after the flag change,
            // Solvable judges the board under gravity rules.
            if (CanUndo () || CanRedo () || !Solvable (false)) {
                NewGame ();
                ShowBoard (true);
            }
            SetTitle (Properties.Settings.Default.Language);
        }

        /// <summary>
        /// Fall mode sets only fall_flag and saves GameMode.FallGravity. Otherwise it follows the
        /// same steps as the other mode handlers.
        /// </summary>
        void FallModeToolStripMenuItem_Click (object sender, System.Windows.RoutedEventArgs e) {
            if (Noway ())
                return;
            gravityToolStripMenuItem.IsChecked = false;
            fallModeToolStripMenuItem.IsChecked = true;
            attractionModeToolStripMenuItem.IsChecked = false;
            normalToolStripMenuItem.IsChecked = false;
            gravity_flag = false; fall_flag = true; attract_flag = false;
            SetStdButton (false);
            SetGravButton (false);
            SetFallButton (true);
            SetAttrButton (false);
            Properties.Settings.Default.gameMode = (int)GameMode.FallGravity;
            Properties.Settings.Default.Save ();
            // Same keep-or-redeal test, checked under the fall-mode flags.
            if (CanUndo () || CanRedo () || !Solvable (false)) {
                NewGame ();
                ShowBoard (true);
            }
            SetTitle (Properties.Settings.Default.Language);
        }

        /// <summary>
        /// Attraction mode sets only attract_flag and saves GameMode.Attraction, following the same
        /// steps as the other three mode handlers.
        /// </summary>
        void AttractionModeToolStripMenuItem_Click (object sender, System.Windows.RoutedEventArgs e) {
            if (Noway ())
                return;
            gravityToolStripMenuItem.IsChecked = false;
            fallModeToolStripMenuItem.IsChecked = false;
            attractionModeToolStripMenuItem.IsChecked = true;
            normalToolStripMenuItem.IsChecked = false;
            gravity_flag = false; fall_flag = false; attract_flag = true;
            SetStdButton (false);
            SetGravButton (false);
            SetFallButton (false);
            SetAttrButton (true);
            Properties.Settings.Default.gameMode = (int)GameMode.Attraction;
            Properties.Settings.Default.Save ();
            // Same keep-or-redeal test, checked under the attraction-mode flags.
            if (CanUndo () || CanRedo () || !Solvable (false)) {
                NewGame ();
                ShowBoard (true);
            }
            SetTitle (Properties.Settings.Default.Language);
        }

        /// <summary>
        /// Switches the window to the plain background. It checks A1393 and clears A1391 and A1392,
        /// stops using a loaded bitmap, stores backGround as 3, and paints the panel with a fixed
        /// vertical gradient.
        /// </summary>
        void NoBackground () {
            A1391.IsChecked = false;
            A1392.IsChecked = false;
            A1393.IsChecked = true;
            UseLoadedBmp = false;
            Properties.Settings.Default.backGround = 3;
            Shisen.Properties.Settings.Default.Save();

            // The brush runs from the top centre (0.5,0) to the bottom centre (0.5,1), so its
            // colours change from top to bottom only.
            LinearGradientBrush myBrush =
                     new LinearGradientBrush();
            myBrush.StartPoint = new System.Windows.Point(0.5, 0);
            myBrush.EndPoint = new System.Windows.Point(0.5, 1);
            GradientStop stop;
            stop = new GradientStop();
            stop.Color = System.Windows.Media.Color.FromArgb(255, 162, 245, 234);
            stop.Offset = 0.0;
            myBrush.GradientStops.Add(stop);
            stop = new GradientStop();
            stop.Color = System.Windows.Media.Color.FromArgb(255, 120, 204, 243);
            stop.Offset = 1;
            myBrush.GradientStops.Add(stop);
            // This stop is added last but has offset 0.452. A WPF gradient places its stops by
            // Offset, not by the order they were added, so this colour still sits a little above
            // the middle, between the top and bottom colours.
            stop = new GradientStop();
            stop.Color = System.Windows.Media.Color.FromArgb(255, 224, 224, 224);
            stop.Offset = 0.452;
            myBrush.GradientStops.Add(stop);
            // Setting panel.Background replaces any earlier brush, including one made from a
            // loaded picture.
            panel.Background = myBrush;
        }

    }
}
