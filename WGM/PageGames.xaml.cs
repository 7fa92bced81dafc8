/*
 * Drives a WPF page that lists games from the gamecentral table, lets the user step between
 * category views, and records play sessions in the timetrack table. Listing and most writes go
 * through ClassSQL. Views are refilled with gamesfill or gamesfill_special, and edits are sent as
 * UPDATE or INSERT text whose string values pass through SqlLiteral. Most writes are followed by
 * datarefresh, which is handed the page. The fields filter1 and filter2 hold the view codes for
 * the right and left arrows, while the playing and savemode flags turn the launch label and the
 * review Edit button into two-step toggles. Statistics and backup open their own OleDb connections
 * to the Jet database file under the application's Resources folder, and backup runs on a task
 * that reports through notifications marshalled back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows.Navigation;
using System.Globalization;
using Elysium.Notifications;

namespace WGM
{
    /// <summary>
    /// Logique d'interaction pour PageGames.xaml
    /// </summary>
    public partial class PageGames : System.Windows.Controls.Page
    {
        /// <summary>
        /// View code the right arrow moves to. Following the arrows, the views run in the cycle AG,
        /// IP, UF, US, CO and back to AG, and each arrow case resets filter1 and filter2 to the
        /// neighbours of the view it shows. Search, the favourite toggle and a Favorite start set
        /// them to All Games's neighbours instead.
        /// </summary>
        string filter1;
        /// <summary>
        /// View code the left arrow moves to, the previous entry in the same cycle as filter1.
        /// </summary>
        string filter2;
        /// <summary>
        /// Scratch text for the statement being built. Each handler assigns it before passing it to
        /// ClassSQL, so no value carries over between handlers.
        /// </summary>
        String sql;
        /// <summary>
        /// Elapsed time of the running session, recomputed on every timer tick for the label.
        /// </summary>
        private TimeSpan timespan;

        /// <summary>
        /// Declares the COM service-provider interface so that the browser's document object can be
        /// cast to it and asked for the underlying browser in SetSilent.
        /// </summary>
        [ComImport, Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IOleServiceProvider
        {
            /// <summary>
            /// PreserveSig makes QueryService return its HRESULT as an int instead of throwing;
            /// SetSilent ignores that value and checks the out object instead.
            /// </summary>
            [PreserveSig]
            int QueryService([In] ref Guid guidService, [In] ref Guid riid, [MarshalAs(UnmanagedType.IDispatch)] out object ppvObject);
        }

        /// <summary>
        /// Set when a session starts. Both the tick callback and the stop branch measure from it,
        /// and the day, week, month and year stored for the session come from it.
        /// </summary>
        private DateTime starttime;
        private DispatcherTimer timer;

        /// <summary>
        /// Instance of ClassSQL under the same name as its type; every listing, launch and update
        /// call below goes through it.
        /// </summary>
        private ClassSQL ClassSQL = new ClassSQL();
        /// <summary>
        /// Session flag: 0 when idle, 1 while a session runs. Only
        /// label_gamestart_MouseLeftButtonUp changes it, and it chooses that method's branch.
        /// </summary>
        int playing = 0;
        /// <summary>
        /// Review edit flag: 0 while the review fields are read-only, 1 while they are being
        /// edited. Only button_edit_Click reads and flips it.
        /// </summary>
        int savemode = 0;

        public PageGames()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the page on load. It hides the stats, browser and Steam panels, loads the view
        /// named by the dselection setting, and shows the edit and review tabs only when their
        /// settings are "1".
        /// </summary>
        private void page_games_Loaded(object sender, RoutedEventArgs e)
       {
            //Hide stats

            rectangle_stats.Visibility = Visibility.Hidden;
            label_stats.Visibility = Visibility.Hidden;
            textbox_playtime.Visibility = Visibility.Hidden;
            button_stats.Visibility = Visibility.Hidden;
            label_avgsession.Visibility = Visibility.Hidden;
            textbox_avgsession.Visibility = Visibility.Hidden;
            label_lplay.Visibility = Visibility.Hidden;
            textbox_lplay.Visibility = Visibility.Hidden;
            label_completionstatus.Visibility = Visibility.Hidden;
            textbox_completionstatus.Visibility = Visibility.Hidden;
            label_session.Visibility = Visibility.Hidden;
            textbox_session.Visibility = Visibility.Hidden;



            // Hide Defiance WebBrowser context
            tabitem_defiance.Visibility = Visibility.Collapsed;
            progressring_defiance.Visibility = Visibility.Hidden;
            webbrowser_defiance.Visibility = Visibility.Hidden;

            // Unlike the arrows, there is no CO case here. For any value that no case matches, no
            // list is loaded and filter1 and filter2 stay null, so the arrow switches match
            // nothing until search or the selection label sets them.
            string selection = Properties.Settings.Default.dselection;
            switch (selection)
            {
                case "AG":
                    {
                        filter1 = "IP";
                        filter2 = "CO";
                        // All Games uses plain gamesfill. The other views pass the same unfiltered
                        // query to gamesfill_special together with their code.
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill(this, sql);
                        label_selection.Content = "All Games";
                        break;
                    }
                case "IP":
                    {
                        filter1 = "UF";
                        filter2 = "AG";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "IP");
                        label_selection.Content = "In Progress Games";
                        break;
                    }
                case "UF":
                    {
                        filter1 = "US";
                        filter2 = "IP";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "UF");
                        label_selection.Content = "Unfinished Games";
                        break;
                    }
                case "US":
                    {
                        filter1 = "CO";
                        filter2 = "UF";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "US");
                        label_selection.Content = "Unstarted Games";
                        break;
                    }
                case "FAV":
                    {
                        // Favorite sets the arrow codes to All Games's neighbours but hides both
                        // arrows, so leaving it goes through label_selection_MouseLeftButtonUp or
                        // search.
                        filter1 = "IP";
                        filter2 = "CO";
                        sql = "SELECT * FROM gamecentral WHERE favorite='Yes' ORDER BY gamename";
                        ClassSQL.gamesfill(this, sql);
                        label_selection.Content = "Favorite";
                        label_right.Visibility = Visibility.Hidden;
                        label_left.Visibility = Visibility.Hidden;
                        break;
                    }
            }

            string isedit = Properties.Settings.Default.editstate;

            // Only the exact string "1" shows the tab; any other value, empty included, collapses
            // it.
            if (isedit == "1")
            {
                tab_edit.Visibility = Visibility.Visible;         
            }
            else
            {
                tab_edit.Visibility = Visibility.Collapsed;
            }

            string isreview = Properties.Settings.Default.review;

            if (isreview == "1")
            {
                tab_review.Visibility = Visibility.Visible;
            }
            else
            {
                tab_review.Visibility = Visibility.Collapsed;
            }
            // Focus starts in the search box, so the first key typed runs textbox_search_KeyUp.
            textbox_search.Focus();

            // The Steam id panel stays hidden until button_exe_Click is used with the Steam
            // checkbox ticked.
            rectangle_steam.Visibility = Visibility.Hidden;
            label_steam.Visibility = Visibility.Hidden;
            textbox_steam.Visibility = Visibility.Hidden;
            button_steam.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Moves one view back in the cycle. For example, from In Progress filter2 is "AG", so this
        /// loads All Games and sets filter1 to IP and filter2 to CO. The search text is cleared
        /// first so the list shows the whole view.
        /// </summary>
        private void label_left_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            textbox_search.Text = "";
            switch (filter2)
            {
                case "AG":
                    {
                        filter1 = "IP";
                        filter2 = "CO";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill(this, sql);
                        ClassSQL.gamesfill(this, sql);
                        label_selection.Content = "All Games";
                        break;
                    }
                case "IP":
                    {
                        filter1 = "UF";
                        filter2 = "AG";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "IP");
                        ClassSQL.gamesfill_special(this, sql, "IP");
                        label_selection.Content = "In Progress Games";
                        break;
                    }
                case "UF":
                    {
                        filter1 = "US";
                        filter2 = "IP";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "UF");
                        ClassSQL.gamesfill_special(this, sql, "UF");
                        label_selection.Content = "Unfinished Games";
                        break;
                    }
                case "US":
                    {
                        filter1 = "CO";
                        filter2 = "UF";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "US");
                        ClassSQL.gamesfill_special(this, sql, "US");
                        label_selection.Content = "Unstarted Games";
                        break;
                    }
                case "CO":
                    {
                        filter1 = "AG";
                        filter2 = "US";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "CO");
                        ClassSQL.gamesfill_special(this, sql, "CO");
                        label_selection.Content = "Completed Games";
                        break;
                    }
            }
        }

        /// <summary>
        /// Moves one view forward in the cycle. From Completed, filter1 is "AG", so the cycle wraps
        /// back to All Games.
        /// </summary>
        private void label_right_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) 
        {
            textbox_search.Text = "";
            switch (filter1)
            {
                case "AG":
                    {
                        filter1 = "IP";
                        filter2 = "CO";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill(this, sql);
                        ClassSQL.gamesfill(this, sql);
                        label_selection.Content = "All Games";
                        break;
                    }
                case "IP":
                    {
                        filter1 = "UF";
                        filter2 = "AG";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "IP");
                        label_selection.Content = "In Progress Games";
                        break;
                    }
                case "UF":
                    {
                        filter1 = "US";
                        filter2 = "IP";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "UF");
                        label_selection.Content = "Unfinished Games";
                        break;
                    }
                case "US":
                    {
                        filter1 = "CO";
                        filter2 = "UF";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "US");
                        label_selection.Content = "Unstarted Games";
                        break;
                    }
                case "CO":
                    {
                        filter1 = "AG";
                        filter2 = "US";
                        sql = "SELECT * FROM gamecentral ORDER BY gamename";
                        ClassSQL.gamesfill_special(this, sql, "CO");
                        label_selection.Content = "Completed Games";
                        break;
                    }
            }
        }

        /// <summary>
        /// On each new selection, hides the stats panel and returns to the first tab, so figures
        /// from the previous game are not left showing. Then it asks ClassSQL to refresh the page
        /// for the selected game.
        /// </summary>
        private void listbox_gamelist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            rectangle_stats.Visibility = Visibility.Hidden;
            label_stats.Visibility = Visibility.Hidden;
            textbox_playtime.Visibility = Visibility.Hidden;
            button_stats.Visibility = Visibility.Hidden;
            label_avgsession.Visibility = Visibility.Hidden;
            textbox_avgsession.Visibility = Visibility.Hidden;
            label_lplay.Visibility = Visibility.Hidden;
            textbox_lplay.Visibility = Visibility.Hidden;
            label_session.Visibility = Visibility.Hidden;
            textbox_session.Visibility = Visibility.Hidden;

            tabControl.SelectedIndex = 0;


            ClassSQL.datarefresh(this);
        }

        /// <summary>
        /// Starts or stops a play session, depending on playing. Starting disables navigation and
        /// editing, hands the game's row query to ClassSQL.gamestart and runs a one-second timer.
        /// Stopping writes a timetrack row and updates the game's last-played columns.
        /// </summary>
        private void label_gamestart_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (playing == 0)
            {
                // With no game selected there is nothing to launch, and nothing is changed.
                if (listbox_gamelist.SelectedItem == null)
                    return;
                // While a session runs, the list is disabled, so SelectedItem cannot change and
                // the stop branch records the session against the game that was launched.
                label_left.IsEnabled = false;
                label_left.Opacity = 0.25;
                label_right.IsEnabled = false;
                label_right.Opacity = 0.25;
                listbox_gamelist.IsEnabled = false;
                grid_detail.IsEnabled = false;
                grid_review.IsEnabled = false;
                grid_edit.IsEnabled = false;
                textbox_search.IsEnabled = false;
                // The completion field is only visible during a session. Its text at stop time
                // decides which INSERT is used.
                label_completionstatus.Visibility = Visibility.Visible;
                textbox_completionstatus.Visibility = Visibility.Visible;

                playing = 1;
                label_gamestart.Content = "q";

                string gamename = listbox_gamelist.SelectedItem.ToString();

                // This local sql hides the field of the same name for the rest of the start
                // branch.
                string sql = "SELECT * FROM gamecentral WHERE gamename = '" + SqlLiteral(gamename) + "'";

                ClassSQL.gamestart(sql);

                starttime = DateTime.Now;

                // This DispatcherTimer constructor starts the timer at once. The callback runs on
                // the page's dispatcher every second, so it can set the label directly, and the
                // first update appears after one second.
                this.timer = new DispatcherTimer(new TimeSpan(0, 0, 1), DispatcherPriority.Normal, delegate
                {
                    var now = DateTime.Now;
                    timespan = now - starttime;
                    // The elapsed time is formatted as a clock time; for example 3725 seconds
                    // shows as "01:02:05". Past 24 hours the day part is dropped from the display.
                    label_gamestart_text.Content = ("Session: " + new DateTime(timespan.Ticks).ToString("HH:mm:ss"));

                }, this.Dispatcher);

            }
            else
            {
                label_left.IsEnabled = true;
                label_left.Opacity = 1;
                label_right.IsEnabled = true;
                label_right.Opacity = 1;
                listbox_gamelist.IsEnabled = true;
                grid_detail.IsEnabled = true;
                grid_review.IsEnabled = true;
                grid_edit.IsEnabled = true;
                textbox_search.IsEnabled = true;

                playing = 0;
                // timer is never null here, because playing is 1 only after the start branch has
                // created it.
                timer.Stop();
                label_gamestart_text.Content = "Launch and Play";
                label_gamestart.Content = "4";


                //Write Timestamp to DB

                DateTime endtime = DateTime.Now;

                TimeSpan gametime = endtime - starttime;

                // Whole minutes come from the hour and minute parts, and seconds are dropped. For
                // example, 2 h 7 min 40 s gives 2*60 + 7 = 127. The hour part also wraps at 24
                // hours.
                string hs = new DateTime(gametime.Ticks).ToString("HH");
                string ms = new DateTime(gametime.Ticks).ToString("mm");
                int hours = Convert.ToInt32(hs) * 60;
                int time = hours + Convert.ToInt32(ms);

                string gamelink = listbox_gamelist.SelectedItem.ToString();
                int Dayofmonth = starttime.Day;

                CultureInfo ci = CultureInfo.CurrentCulture;
                // The week number uses the current culture's calendar with the first-four-day rule
                // and Monday as first day.
                int week = ci.Calendar.GetWeekOfYear(starttime, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

                int month = starttime.Month;
                int year = starttime.Year;
                string playtype = this.textbox_completionstatus.Text;
                // An empty completion field gives a plain session row. Otherwise the row also gets
                // completedstatus 'Yes' and the typed completion type, and ClassSQL.gamescomplecal
                // is then called for the game.
                if (playtype == "")
                {
                    // The numeric values are written inside quotes, as text literals.
                    sql = "INSERT INTO timetrack([gamelink], [sessiontime], [playday], [playweek], [playmonth], [playyear])VALUES('" + SqlLiteral(gamelink) + "', '" + time + "', '" + Dayofmonth + "', '" + week + "', '" + month + "', '" + year + "')";
                    ClassSQL.gamesupdate(sql);
                }
                else
                {
                    sql = "INSERT INTO timetrack([gamelink], [sessiontime], [playday], [playweek], [playmonth], [playyear], [completedstatus], [completedtype])VALUES('" + SqlLiteral(gamelink) + "', '" + time + "', '" + Dayofmonth + "', '" + week + "', '" + month + "', '" + year + "', 'Yes', '" + SqlLiteral(playtype) + "')";
                    ClassSQL.gamesupdate(sql);
                    ClassSQL.gamescomplecal(gamelink);
                }





                // lastplayed takes the stop time in the current culture's long date format, while
                // the week and month come from starttime. For a session that crosses midnight
                // these can name different days.
                sql = "UPDATE gamecentral SET lastplayed='" + SqlLiteral(DateTime.Now.ToString("D")) + "', lastplayedweek='" + week.ToString() + "', lastplayedmonth='" + month.ToString() + "' WHERE gamename = '" + SqlLiteral(gamelink) + "'";

                ClassSQL.gamesupdate(sql);
           

                // After the refresh, the completion field is hidden and cleared so the next
                // session starts with it empty.
                ClassSQL.datarefresh(this);
                this.label_completionstatus.Visibility = Visibility.Hidden;
                this.textbox_completionstatus.Visibility = Visibility.Hidden;
                this.textbox_completionstatus.Text = "";
            }
        }

        /// <summary>
        /// Saves the Edit tab fields for the selected game. The button briefly reads "Change
        /// Saved", and a worker thread puts "Save" back after one second. The update itself runs on
        /// the UI thread and does not wait for that thread.
        /// </summary>
        private void button_save_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            button_save.Content = "Change Saved";
            Thread thread = new Thread(new ParameterizedThreadStart(WriteSave));
            thread.Start(this);

            string coche;
            // IsChecked is a nullable bool, so only true stores "Yes"; false and null both store
            // "No".
            if (checkbox_completed.IsChecked == true)
            {
                coche = "Yes";
            }
            else
            {
                coche = "No";
            }
            string gamename = listbox_gamelist.SelectedItem.ToString();
            // SqlLiteral doubles any apostrophe, so the description is stored as typed.
            string descp = textbox_descpedit.Text;
            sql = "UPDATE gamecentral SET gametype='" + SqlLiteral(combobox_type.Text) + "', gamecompatibility='" + SqlLiteral(combobox_comp.Text) + "', gamedescription='" + SqlLiteral(descp) + "', completed='" + coche + "' WHERE gamename = '" + SqlLiteral(gamename) + "'";


            ClassSQL.gamesupdate(sql);
            ClassSQL.datarefresh(this);
        }

        /// <summary>
        /// Runs on its own thread, and obj is not read. Dispatcher.Invoke marshals the label change
        /// to the UI thread and blocks this thread until it is done.
        /// </summary>
        void WriteSave(Object obj)
        {
            Thread.Sleep(1000);
            this.Dispatcher.Invoke(new Action(() =>
            {
                button_save.Content = "Save";


            }));
        }

        /// <summary>
        /// Copies a chosen image into the Gamecover folder under the application base directory,
        /// named after the game with a .jpg extension whatever the source format. Because overwrite
        /// is true, a cover already there is replaced.
        /// </summary>
        private void button_cover_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            String gamename = listbox_gamelist.SelectedItem.ToString();
            OpenFileDialog fd1 = new OpenFileDialog();
            fd1.ShowDialog();
            String fs = fd1.FileName;

            // A cancelled dialog leaves FileName empty, so nothing is copied or refreshed.
            if (fs != "")
            {
                File.Copy(fs, AppDomain.CurrentDomain.BaseDirectory + @"\Gamecover\" + gamename + ".jpg", true);
                ClassSQL.datarefresh(this);
            }


        }

        /// <summary>
        /// Sets how the selected game is launched. With the Steam checkbox ticked, it only shows
        /// the Steam id panel, and button_steam_Click writes the path. Otherwise the chosen file
        /// path is stored in pathtogame.
        /// </summary>
        private void button_exe_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            if (checkbox_steam.IsChecked ==true)
            {
                rectangle_steam.Visibility = Visibility.Visible;
                label_steam.Visibility = Visibility.Visible;
                textbox_steam.Visibility = Visibility.Visible;
                button_steam.Visibility = Visibility.Visible;

            }
            else
            {
                OpenFileDialog fd1 = new OpenFileDialog();
                fd1.ShowDialog();


                if (fd1.FileName != "")
                {
                    string gamename = listbox_gamelist.SelectedItem.ToString();
                    sql = "UPDATE gamecentral SET pathtogame='" + SqlLiteral(fd1.FileName) + "' WHERE gamename = '" + SqlLiteral(gamename) + "'";

                    ClassSQL.gamesupdate(sql);
                    ClassSQL.datarefresh(this);
                }
            }

        }

        #region Procedure

            /// <summary>
            /// Recursively copies one folder into another, creating the destination when needed and
            /// overwriting files of the same name.
            /// </summary>
            private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirName);
                // The subdirectory list is read before the destination is created and filled.
                DirectoryInfo[] dirs = dir.GetDirectories();

                // If the destination directory doesn't exist, create it.
                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                }

                // Get the files in the directory and copy them to the new location.
                FileInfo[] files = dir.GetFiles();
                foreach (FileInfo file in files)
                {

                    // Path.Combine with one argument returns the name unchanged. The comparison is
                    // exact and case-sensitive, so only a file named exactly Thumbs.db is skipped.
                    if (Path.Combine(file.Name) != "Thumbs.db")
                    {
                        string temppath = Path.Combine(destDirName, file.Name);
                        file.CopyTo(temppath, true);
                    }
                }

                // If copying subdirectories, copy them and their contents to new location.
                if (copySubDirs)
                {
                    foreach (DirectoryInfo subdir in dirs)
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);
                        // Each subfolder is copied into a folder of the same name under the
                        // destination, passing copySubDirs down so the whole tree is copied.
                        DirectoryCopy(subdir.FullName, temppath, copySubDirs);
                    }
                }
            }

            #endregion

        #region Context Menu Selected

        private void menuitem_review_Click(object sender, RoutedEventArgs e)
        {

            // Tab index 1 is the review tab; menuitem_edit_Click uses index 2 for the edit tab.
            tabControl.SelectedIndex = 1;

            
        }

        private void menuitem_edit_Click(object sender, RoutedEventArgs e)
        {
            tabControl.SelectedIndex = 2;
        }

        /// <summary>
        /// Shows the stats panel and fills it from four queries on timetrack for the selected game:
        /// total, average, count and longest session. Any exception, including one from having no
        /// selection, jumps to reset(), leaving the panel visible with zeroed texts.
        /// </summary>
        private void menuitem_stats_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                //Show stats

                 rectangle_stats.Visibility = Visibility.Visible;
                 label_stats.Visibility = Visibility.Visible;
                 textbox_playtime.Visibility = Visibility.Visible;
                 button_stats.Visibility = Visibility.Visible;
                 label_avgsession.Visibility = Visibility.Visible;
                 textbox_avgsession.Visibility = Visibility.Visible;
                 label_lplay.Visibility = Visibility.Visible;
                 textbox_lplay.Visibility = Visibility.Visible;
                 label_session.Visibility = Visibility.Visible;
                 textbox_session.Visibility = Visibility.Visible;
            
                //Collection das données
            
                string gamelink = listbox_gamelist.SelectedItem.ToString();

                //Game Total playtime
                DataTable dataTable = new DataTable();
                // The connection string points to the Jet database file in the Resources folder
                // under the application base directory; one connection object is opened and closed
                // around each of the four queries.
                string conn = @"Provider=Microsoft.JET.OLEDB.4.0;data source=" + AppDomain.CurrentDomain.BaseDirectory + @"\Resources\gamesdb.mdb";
                OleDbConnection databaseConnection = new OleDbConnection(conn);
                databaseConnection.Open();
            
                if (databaseConnection.State == ConnectionState.Open)
                {

                    OleDbCommand dcmd = databaseConnection.CreateCommand();
                    dcmd.CommandType = CommandType.Text;
                    // OleDb binds ? placeholders by position, so the parameter name given below is
                    // not used for matching.
                    dcmd.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE gamelink = ?";
                    dcmd.Parameters.AddWithValue("@gamelink", gamelink);
                    OleDbDataReader dataReader = dcmd.ExecuteReader();
                    if (dataReader.HasRows)
                        dataTable.Load(dataReader);
                    dataReader.Close();
                    databaseConnection.Close();
                }

                int time;
                // With no sessions, SUM returns a single row holding DBNull. Its ToString is "",
                // so TryParse fails and time stays 0.
                int.TryParse(dataTable.Rows[0]["TOTAL"].ToString(), out time);


                // Integer division truncates the hours; for example 150 gives "150 Minutes / 2
                // Hours".
                textbox_playtime.Text = time + " Minutes / " + time / 60 + " Hours";


                //Average game time
                DataTable dataTable2 = new DataTable();

                databaseConnection.Open();
            
                if (databaseConnection.State == ConnectionState.Open)
                {

                    OleDbCommand dcmd2 = databaseConnection.CreateCommand();
                    dcmd2.CommandType = CommandType.Text;
                    dcmd2.CommandText = "SELECT AVG([sessiontime]) AS AVERAGE FROM timetrack WHERE gamelink = ?";
                    dcmd2.Parameters.AddWithValue("@gamelink", gamelink);
                    OleDbDataReader dataReader2 = dcmd2.ExecuteReader();
                    if (dataReader2.HasRows)
                        dataTable2.Load(dataReader2);
                    dataReader2.Close();
                    databaseConnection.Close();
                }

                string time2 = dataTable2.Rows[0]["AVERAGE"].ToString();

                // Rounding is to one decimal with ties to even; for example an average of 42.25
                // shows as 42.2.
                double time3 = Math.Round(Convert.ToDouble(time2), 1, MidpointRounding.ToEven);

                textbox_avgsession.Text = time3 + " Minutes";

                //Session Play
                DataTable dataTable3 = new DataTable();

                databaseConnection.Open();
                if (databaseConnection.State == ConnectionState.Open)
                {

                    OleDbCommand dcmd3 = databaseConnection.CreateCommand();
                    dcmd3.CommandType = CommandType.Text;
                    dcmd3.CommandText = "SELECT Count(timetrack.[gamelink]) AS CountOfgamelink FROM timetrack WHERE gamelink = ?";
                    dcmd3.Parameters.AddWithValue("@gamelink", gamelink);
                    OleDbDataReader dataReader3 = dcmd3.ExecuteReader();
                    if (dataReader3.HasRows)
                        dataTable3.Load(dataReader3);
                    dataReader3.Close();
                    databaseConnection.Close();
                }

                textbox_session.Text = dataTable3.Rows[0]["CountOfgamelink"] + " Times";

                //Longest Session

                DataTable dataTable4 = new DataTable();

                databaseConnection.Open();
                if (databaseConnection.State == ConnectionState.Open)
                {

                    OleDbCommand dcmd4 = databaseConnection.CreateCommand();
                    dcmd4.CommandType = CommandType.Text;
                    // Sorted longest first, and only row 0 is read, so this shows the longest session.
                    dcmd4.CommandText = "SELECT TOP 2 timetrack.sessiontime AS sessiontime FROM timetrack WHERE gamelink = ? ORDER BY sessiontime DESC;";
                    dcmd4.Parameters.AddWithValue("@gamelink", gamelink);
                    OleDbDataReader dataReader4 = dcmd4.ExecuteReader();
                    if (dataReader4.HasRows)
                        dataTable4.Load(dataReader4);
                    dataReader4.Close();
                    databaseConnection.Close();
                }

                // If no row came back, Rows[0] throws and reset() runs.
                textbox_lplay.Text = dataTable4.Rows[0]["sessiontime"] + " Minutes";

            }
            catch (Exception)
            {
                // reset() does not touch textbox_playtime, so any total already written stays
                // shown.
                reset();
            }
        }

        /// <summary>
        /// Writes zero placeholders into the average, longest-session and session-count boxes.
        /// </summary>
        public void reset()
        {
            textbox_avgsession.Text = " 0 Minutes";
            textbox_lplay.Text = " 0 Minutes";
            textbox_session.Text = "0 Times";
        }

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal by doubling every apostrophe;
        /// for example it's becomes it''s. A null value gives an empty string.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void menuitem_launch_Click(object sender, RoutedEventArgs e)
        {
            // The menu's Launch and Play starts and stops a session exactly like the label.
            label_gamestart_MouseLeftButtonUp(sender, null);
        }

        /// <summary>
        /// Backs up the selected game's folder on a background task. The folder comes from the
        /// game's row, and the copy goes to a folder named after the game under the backuppath
        /// setting. Progress, warnings and results are pushed as notifications.
        /// </summary>
        private void menuitem_backup_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;

            string gamename = listbox_gamelist.SelectedItem.ToString();
            // Shared with the task: set to 1 when the game has no backup folder or the copy fails,
            // which suppresses the completion message.
            int warning = 0;
            OleDbConnection conn = new OleDbConnection(@"Provider=Microsoft.JET.OLEDB.4.0;data source=" + AppDomain.CurrentDomain.BaseDirectory + @"\Resources\gamesdb.mdb");

            // The task is started but not awaited, so the handler returns at once and the copy
            // runs off the UI thread.
            Task t = Task.Factory.StartNew(() =>
            {
                String sql2 = "SELECT * FROM gamecentral WHERE gamename = ?";
                OleDbCommand dcmd2 = new OleDbCommand(sql2, conn);
                dcmd2.Parameters.AddWithValue("@gamename", gamename);
                //Open connection  
                conn.Open();
                //Execute Command  
                OleDbDataReader dataReader2 = dcmd2.ExecuteReader();
                try
                {

                        while (dataReader2.Read())
                        {
                            // Column 2 holds the source folder, and the literal "NOT SET" marks a
                            // game with no backup folder.
                            if (dataReader2.GetString(2) != "NOT SET")
                            {
                                // Notifications are pushed through Dispatcher.Invoke so that they
                                // are raised on the UI thread.
                                this.Dispatcher.Invoke(delegate
                                {
                                    NotificationManager.TryPushAsync(gamename, "Backup has been started");
                                }); 

                                // gamename is replaced with column 1 of the row, and that value
                                // names both the destination folder and the later messages.
                                gamename = dataReader2.GetString(1);
                                String root = dataReader2.GetString(2);
            
                                DirectoryCopy(root, Properties.Settings.Default.backuppath + @"\" + gamename + @"\", true);
                            }
                            else
                            {
                                this.Dispatcher.Invoke(delegate
                                {
                                    Elysium.Notifications.NotificationManager.TryPushAsync("WARNING", "This game is not configure for backup");
                                    // Invoke is synchronous, so this assignment has taken effect
                                    // before the finally block checks warning.
                                    warning = 1;
                                });

                            }

                        }
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    // A failed copy is reported instead of the completion below.
                    warning = 1;
                    this.Dispatcher.Invoke(delegate
                    {
                        NotificationManager.TryPushAsync(gamename, "Backup failed: " + ex.Message);
                    });
                }
                finally
                {
                    dataReader2.Close();
                    conn.Close();

                    // When no row matches, the loop body never runs and warning stays 0, so the
                    // completion message is still pushed.
                    if (warning == 0)
                    {
                        this.Dispatcher.Invoke(delegate
                        {
                            NotificationManager.TryPushAsync(gamename, "Backup was completed successfully");
                        });
                    }

                }

            });

        }
        #endregion

        #region Silent web browser

        /// <summary>
        /// The document object is replaced on each navigation, so silent mode is applied again
        /// every time a page arrives.
        /// </summary>
        private void webbrowser_defiance_Navigated(object sender, NavigationEventArgs e)
        {
            SetSilent(webbrowser_defiance, true); // make it silent
        }

        /// <summary>
        /// Turns on the browser's Silent property, which suppresses its script error dialogs. It
        /// casts the document to IOleServiceProvider, asks it for the IWebBrowser2 object, and sets
        /// the property by late-bound COM dispatch.
        /// </summary>
        public static void SetSilent(System.Windows.Controls.WebBrowser browser, bool silent)
        {
            if (browser == null)
                throw new ArgumentNullException("browser");

            // get an IWebBrowser2 from the document
            IOleServiceProvider sp = browser.Document as IOleServiceProvider;
            // Before the first navigation the document is null, and then nothing is changed.
            if (sp != null)
            {
                Guid IID_IWebBrowserApp = new Guid("0002DF05-0000-0000-C000-000000000046");
                Guid IID_IWebBrowser2 = new Guid("D30C1661-CDAF-11d0-8A3E-00C04FC9E26E");

                object webBrowser;
                // The returned HRESULT is ignored; success is judged only by whether an object
                // came back.
                sp.QueryService(ref IID_IWebBrowserApp, ref IID_IWebBrowser2, out webBrowser);
                if (webBrowser != null)
                {
                    // PutDispProperty sets Silent as a COM property through IDispatch, with no
                    // typed interop interface needed.
                    webBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.PutDispProperty, null, webBrowser, new object[] { silent });
                }
            }
        }
        #endregion

        #region Edit and Review Manager
        /// <summary>
        /// Edit save or edit interface button
        /// </summary>
        private void button_edit_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            // Saving branch: it restores read-only borderless fields, copies the chosen note into
            // textbox_note for display, and writes the three review columns.
            if (savemode == 1)
            {
                savemode = 0;
                button_edit.Content = "Edit";
                textbox_note.Visibility = Visibility.Visible;
                textbox_thegood.BorderThickness = new Thickness(0, 0, 0, 0);
                textbox_thebad.BorderThickness = new Thickness(0, 0, 0, 0);
                combobox_note.BorderThickness = new Thickness(0, 0, 0, 0);
                textbox_thegood.IsReadOnly = true;
                textbox_thebad.IsReadOnly = true;
                combobox_note.IsReadOnly = true;
                textbox_note.Text = combobox_note.Text;

                string gamename = listbox_gamelist.SelectedItem.ToString();
                // As in the Edit tab, both review texts are stored as typed.
                string plus = textbox_thegood.Text;
                string moin = textbox_thebad.Text;
                sql = "UPDATE gamecentral SET reviewnote='" + SqlLiteral(combobox_note.Text) + "', reviewplus='" + SqlLiteral(plus) + "', reviewmoin='" + SqlLiteral(moin) + "' WHERE gamename = '" + SqlLiteral(gamename) + "'";

                ClassSQL.gamesupdate(sql);
            }
            else
            {
                // Editing branch: it hides the note display and makes the good, bad and note
                // fields editable with visible borders; the next click saves.
                savemode = 1;
                button_edit.Content = "Save";
                textbox_note.Visibility = Visibility.Hidden;
                textbox_thegood.BorderThickness = new Thickness(1, 1, 1, 1);
                textbox_thebad.BorderThickness = new Thickness(1, 1, 1, 1);
                combobox_note.BorderThickness = new Thickness(1, 1, 1, 1);
                textbox_thegood.IsReadOnly = false;
                textbox_thebad.IsReadOnly = false;
                combobox_note.IsReadOnly = false;
            }


        }
        #endregion

        /// <summary>
        /// Shows a progress ring, loads the forum page, and starts a thread that swaps the ring for
        /// the browser.
        /// </summary>
        private void tabitem_defiance_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            webbrowser_defiance.Visibility = Visibility.Hidden;
            progressring_defiance.Visibility = Visibility.Visible;
            // Navigated is also wired in XAML. Removing the handler before adding it keeps it
            // registered once, however often the tab is clicked.
            webbrowser_defiance.Navigated -= new NavigatedEventHandler(webbrowser_defiance_Navigated);
            webbrowser_defiance.Navigated += new NavigatedEventHandler(webbrowser_defiance_Navigated);
            webbrowser_defiance.Navigate("http://forums.defiance.com/");

            // webload shows the browser after a fixed 2.5 seconds, whether or not the page has
            // finished loading.
            Thread thread = new Thread(new ParameterizedThreadStart(webload));
            thread.Start(this);
        }

        /// <summary>
        /// Reruns the name search on each key release and shows the results as "Search Result" with
        /// the arrows hidden.
        /// </summary>
        private void textbox_search_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The arrow codes are reset to All Games's neighbours, so when Ctrl brings the arrows
            // back they continue from All Games.
            filter1 = "IP";
            filter2 = "CO";
            label_selection.Content = "Search Result";
            label_right.Visibility = Visibility.Hidden;
            label_left.Visibility = Visibility.Hidden;

            // Every key reruns the search, so Backspace and digits update the list too.
            // Ctrl clears the search and returns to All Games.
            if (e.Key == Key.RightCtrl | e.Key == Key.LeftCtrl)
            {
                    textbox_search.Text = "";
                    sql = "SELECT * FROM gamecentral ORDER BY gamename";
                    ClassSQL.gamesfill(this, sql);
                    ClassSQL.gamesfill(this, sql);
                    label_selection.Content = "All Games";

                    label_right.Visibility = Visibility.Visible;
                    label_left.Visibility = Visibility.Visible;
            }
            else
            {
                // The search text is matched anywhere in the name, with % on both sides, and the
                // results are ordered by name.
                string field = "SELECT * FROM gamecentral WHERE gamename LIKE '%" + SqlLiteral(textbox_search.Text) + "%' ORDER BY gamename";
                ClassSQL.gamesfill(this, field);
                ClassSQL.gamesfill(this, field);
            }
        }

        /// <summary>
        /// Runs on its own thread, and obj is not read. It waits 2.5 seconds and then marshals the
        /// visibility swap to the UI thread.
        /// </summary>
        void webload(Object obj)
        {
            Thread.Sleep(2500);
            this.Dispatcher.Invoke(new Action(() =>
            {
                webbrowser_defiance.Visibility = Visibility.Visible;
                progressring_defiance.Visibility = Visibility.Hidden;

            }));
        }

        /// <summary>
        /// Stores favorite 'Yes' for the selected game without refreshing the page; the Unchecked
        /// handler below stores 'No'.
        /// </summary>
        private void switch_favorite_Checked(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
                string gamename = listbox_gamelist.SelectedItem.ToString();

                sql = "UPDATE gamecentral SET favorite='Yes' WHERE gamename = '" + SqlLiteral(gamename) + "'";

                ClassSQL.gamesupdate(sql);
        }

        private void switch_favorite_Unchecked(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            string gamename = listbox_gamelist.SelectedItem.ToString();

            sql = "UPDATE gamecentral SET favorite='No' WHERE gamename = '" + SqlLiteral(gamename) + "'";

            ClassSQL.gamesupdate(sql);
        }

        /// <summary>
        /// Toggles the list between Favorite and All Games, deciding by the selection label's
        /// current text. Returning to All Games restores the arrow codes and shows the arrows
        /// again.
        /// </summary>
        private void label_selection_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            textbox_search.Text = "";
            if (label_selection.Content.ToString() != "Favorite")
            {
                label_selection.Content = "Favorite";

                string field = "SELECT * FROM gamecentral WHERE favorite='Yes' ORDER BY gamename";
                ClassSQL.gamesfill(this, field);
                ClassSQL.gamesfill(this, field);
                label_right.Visibility = Visibility.Hidden;
                label_left.Visibility = Visibility.Hidden;
            }
            else
            {
                filter1 = "IP";
                filter2 = "CO";
                label_selection.Content = "All Games";

                string field = "SELECT * FROM gamecentral ORDER BY gamename";
                ClassSQL.gamesfill(this, field);
                ClassSQL.gamesfill(this, field);

                label_right.Visibility = Visibility.Visible;
                label_left.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Marks the selected game as a favorite like the switch, and also refreshes the page.
        /// </summary>
        private void menuitem_favorite_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            string gamename = listbox_gamelist.SelectedItem.ToString();

            sql = "UPDATE gamecentral SET favorite='Yes' WHERE gamename = '" + SqlLiteral(gamename) + "'";

            ClassSQL.gamesupdate(sql);

            ClassSQL.datarefresh(this);
        }

        /// <summary>
        /// Hides the stats panel; the same set of controls is hidden on load and on each new
        /// selection.
        /// </summary>
        private void button_stats_Click(object sender, RoutedEventArgs e)
        {
            //Hide stats

            rectangle_stats.Visibility = Visibility.Hidden;
            label_stats.Visibility = Visibility.Hidden;
            textbox_playtime.Visibility = Visibility.Hidden;
            button_stats.Visibility = Visibility.Hidden;
            label_avgsession.Visibility = Visibility.Hidden;
            textbox_avgsession.Visibility = Visibility.Hidden;
            label_lplay.Visibility = Visibility.Hidden;
            textbox_lplay.Visibility = Visibility.Hidden;
            label_session.Visibility = Visibility.Hidden;
            textbox_session.Visibility = Visibility.Hidden;
        }

        private void button_steam_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            string gamename = listbox_gamelist.SelectedItem.ToString();

            sql = "UPDATE gamecentral SET pathtogame='steam://rungameid/" + SqlLiteral(textbox_steam.Text) +  "' WHERE gamename = '" + SqlLiteral(gamename) + "'";

            ClassSQL.gamesupdate(sql);
            ClassSQL.datarefresh(this);

            rectangle_steam.Visibility = Visibility.Hidden;
            label_steam.Visibility = Visibility.Hidden;
            textbox_steam.Visibility = Visibility.Hidden;
            button_steam.Visibility = Visibility.Hidden;
            textbox_steam.Text = "";
        }

        /// <summary>
        /// Stores a chosen folder as the game's savegamepath.
        /// </summary>
        private void button_path_Click(object sender, RoutedEventArgs e)
        {
            if (listbox_gamelist.SelectedItem == null)
                return;
            FolderBrowserDialog fd1 = new FolderBrowserDialog();
            fd1.ShowDialog();


            // A cancelled folder dialog leaves SelectedPath empty, so nothing is written.
            if (fd1.SelectedPath != "")
            {
                string gamename = listbox_gamelist.SelectedItem.ToString();
                sql = "UPDATE gamecentral SET savegamepath='" + SqlLiteral(fd1.SelectedPath) + "' WHERE gamename = '" + SqlLiteral(gamename) + "'";

                ClassSQL.gamesupdate(sql);
                ClassSQL.datarefresh(this);
            }
        }
    }
}
