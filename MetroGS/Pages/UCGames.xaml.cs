/*
 * Lists games from the gamecentral table and times play sessions of the selected one.
 * Initialization hands this control to the SQL helper's gamesfill, and selection changes hand it
 * to datarefresh. The launch button is a two-state toggle kept in playing. The first click records
 * the game and start time and calls gamestart. The second click computes minutes played, asks for
 * confirmation, then writes a timetrack row and updates the game's last-played fields through
 * gamesupdate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using FirstFloor.ModernUI.Windows.Controls;
using System.Globalization;
using MetroGS.AppClass;

namespace MetroGS.Pages
{
    public partial class UCGames : UserControl
    {

        MetroGS.AppClass.SQL ClassSQL = new MetroGS.AppClass.SQL();
        
        /// <summary>
        /// Stays 0 until the completion box first gets focus, so its placeholder text is cleared
        /// only once.
        /// </summary>
        int initcom = 0;
        /// <summary>
        /// 0 when idle and 1 while a session is being timed; bu_launch_Click branches on it.
        /// </summary>
        int playing = 0;
        DateTime starttime;
        /// <summary>
        /// The game launched by the first click; the commit records the session against it, even
        /// if another game is selected meanwhile.
        /// </summary>
        String playinggame;
        String sql;

        public UCGames()
        {
            InitializeComponent();
        }

        private void UC_Games_Initialized(object sender, EventArgs e)
        {
            sql = "SELECT * FROM gamecentral ORDER BY gamename";
            ClassSQL.gamesfill(this, sql);
        }

     
        private void lv_gamelist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lv_gamelist.SelectedIndex != -1)
            { ClassSQL.datarefresh(this); }
        }

        private void tb_comstats_GotFocus(object sender, RoutedEventArgs e)
        {
            if (initcom == 0)
            {
                tb_comstats.Text = "";
                initcom=1;
            }
        }

        private void bu_launch_Click(object sender, RoutedEventArgs e)
        {
            var gamename = "";
            if (playing == 0)
            {
                // With no game selected there is nothing to launch, and nothing is changed.
                if (lv_gamelist.SelectedIndex == -1)
                    return;
                bu_launch.Content = "Commit Playtime";
                tb_comstats.Visibility = Visibility.Visible;
                // The item's string form is used as the game name in the queries below.
                gamename = lv_gamelist.SelectedItem.ToString();
                playinggame = gamename;
                // Doubling single quotes keeps a name inside the SQL literal; for example,
                // Baldur's Gate becomes 'Baldur''s Gate'.
                string sql2 = "SELECT * FROM gamecentral WHERE gamename = '" + gamename.Replace("'", "''") + "'";
                ClassSQL.gamestart(sql2);
                starttime = DateTime.Now;
                playing = 1;
            }
            else
            {
                bu_launch.Content = "Launch the game";
                tb_comstats.Visibility = Visibility.Hidden;
                DateTime endtime = DateTime.Now; // time after process
                TimeSpan diff1 = endtime - starttime; //time difference

                // The span is read through a DateTime's hour and minute fields. For 1 h 25 min 40
                // s, thours is "01" and tminutes is "25", giving 60 + 25 = 85 minutes, with the
                // seconds dropped.
                var thours = new DateTime(diff1.Ticks).ToString("HH");
                var tminutes = new DateTime(diff1.Ticks).ToString("mm");

                int hoursm = Convert.ToInt32(thours) * 60;
                int totalm = hoursm + Convert.ToInt32(tminutes);

                gamename = playinggame;

                // Day, week, month and year come from the start time, so a session that runs past
                // midnight is filed under the day it began. Weeks start on Monday, and week one is
                // the first week with four days in the new year.
                int day = starttime.Day;
                CultureInfo cult = System.Globalization.CultureInfo.CurrentCulture;
                int week = cult.Calendar.GetWeekOfYear(starttime, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                int month = starttime.Month;
                int year = starttime.Year;
                string comstat = tb_comstats.Text;

                // "Completion Status" is the placeholder restored after each commit, so it counts
                // as no entry.
                if (tb_comstats.Text != "" && tb_comstats.Text != "Completion Status")
                {
                    Nullable<bool> result = ModernDialog.ShowMessage("You have played " + totalm + " minutes and completed the game on " + tb_comstats.Text + ".", "Confirmation", MessageBoxButton.OKCancel);
                    // Only OK writes anything. Cancel discards the session, but the state below is
                    // still reset.
                    if (result == true)
                    {
                        sql = "INSERT INTO timetrack([gamelink], [sessiontime], [playday], [playweek], [playmonth], [playyear], [completedstatus], [completedtype])" +
                                    "VALUES('" + gamename.Replace("'", "''") + "', '" + totalm + "', '" + day + "', '" + week + "', '" + month + "', '" + year + "', 'Yes', '" + comstat.Replace("'", "''") + "')";
                        ClassSQL.gamesupdate(sql);

                        ClassSQL.gamescomplecal(gamename);
                        // lastplayed is the commit time in the current culture's long date format,
                        // unlike the session fields, which are taken from starttime.
                        sql = "UPDATE gamecentral SET lastplayed='" + DateTime.Now.ToString("D") + "', lastplayedweek='" + week.ToString() + "', lastplayedmonth='" + month.ToString() + "' WHERE gamename = '" + gamename.Replace("'", "''") + "'";
                        ClassSQL.gamesupdate(sql);
                    }
                }
                else
                {
                    Nullable<bool> result = ModernDialog.ShowMessage("You have played " + totalm + " minutes.", "Confirmation", MessageBoxButton.OKCancel);
                    if (result == true)
                    {
                        sql = "INSERT INTO timetrack([gamelink], [sessiontime], [playday], [playweek], [playmonth], [playyear])" +
                                    "VALUES('" + gamename.Replace("'", "''") + "', '" + totalm + "', '" + day + "', '" + week + "', '" + month + "', '" + year + "')";
                        ClassSQL.gamesupdate(sql);

                        sql = "UPDATE gamecentral SET lastplayed='" + DateTime.Now.ToString("D") + "', lastplayedweek='" + week.ToString() + "', lastplayedmonth='" + month.ToString() + "' WHERE gamename = '" + gamename.Replace("'", "''") + "'";
                        ClassSQL.gamesupdate(sql);
                    }
                }

                // This runs whether or not the session was saved, so the next click starts a new
                // session.
                tb_comstats.Text = "Completion Status";
                ClassSQL.datarefresh(this);
                playing = 0;
            }


        }

    }
}
