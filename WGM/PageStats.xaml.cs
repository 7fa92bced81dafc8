/*
 * A statistics page that hands itself to a single ClassSQL instance, which runs queries for it.
 * Loading the page requests play-time totals and an average, daily, weekly and monthly totals,
 * game counts and top games. Two buttons switch between the most-played and per-type tab controls.
 * The remaining handlers re-run the nine genre calls or the play-time ranking with argument 1 or
 * 2.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace WGM
{
    public partial class PageStats : System.Windows.Controls.Page
    {
        /// <summary>
        /// Shared by every handler; each call receives this page rather than returning values here.
        /// </summary>
        ClassSQL ClassSQL = new ClassSQL();

        public PageStats()
        {
            InitializeComponent();
        }

        private void page_stats_Loaded(object sender, RoutedEventArgs e)
        {
            // The play-time ranking at the end of this handler starts with argument 2, the same
            // one playtime_Click uses.
            ClassSQL.total_gamestime(this);
            ClassSQL.avg_gamestime(this);

            ClassSQL.total_gamestimeday(this);
            ClassSQL.total_gamestimeweek(this);
            ClassSQL.total_gamestimemonth(this);

            ClassSQL.total_game(this);
            ClassSQL.total_gamecompleted(this);

            ClassSQL.topgame(this);
            ClassSQL.topgame_day(this);
            ClassSQL.topgame_week(this);
            ClassSQL.topgame_month(this);

            ClassSQL.topgame_playtime(this, 2);
        }

        /// <summary>
        /// Disabling the pressed button and enabling the other makes the pair act as a toggle, so
        /// only the hidden view's button can be clicked.
        /// </summary>
        private void button_type_Click(object sender, RoutedEventArgs e)
        {
            button_played.IsEnabled = true;
            button_type.IsEnabled = false;

            tabcontrol_mostplayed.Visibility = System.Windows.Visibility.Hidden;
            tabcontrol_type.Visibility = System.Windows.Visibility.Visible;

            // The genre lists are requested again on every switch, with argument 1 as in
            // name_Click.
            ClassSQL.Action(this, 1);
            ClassSQL.Aventure(this, 1);
            ClassSQL.FPS(this, 1);
            ClassSQL.MMORPG(this, 1);
            ClassSQL.Racing(this, 1);
            ClassSQL.RPG(this, 1);
            ClassSQL.Simulation(this, 1);
            ClassSQL.Strategy(this, 1);
            ClassSQL.Survival(this, 1);
        }

        /// <summary>
        /// No query runs here; the most-played data comes from the page's load handler.
        /// </summary>
        private void button_played_Click(object sender, RoutedEventArgs e)
        {
            button_played.IsEnabled = false;
            button_type.IsEnabled = true;

            tabcontrol_mostplayed.Visibility = System.Windows.Visibility.Visible;
            tabcontrol_type.Visibility = System.Windows.Visibility.Hidden;
        }

        private void name_Click(object sender, RoutedEventArgs e)
        {
            ClassSQL.Action(this, 1);
            ClassSQL.Aventure(this, 1);
            ClassSQL.FPS(this, 1);
            ClassSQL.MMORPG(this, 1);
            ClassSQL.Racing(this, 1);
            ClassSQL.RPG(this, 1);
            ClassSQL.Simulation(this, 1);
            ClassSQL.Strategy(this, 1);
            ClassSQL.Survival(this, 1);
        }

        private void lastplayed_Click(object sender, RoutedEventArgs e)
        {
            // Same nine genre calls as name_Click, differing only in passing 2 instead of 1.
            ClassSQL.Action(this, 2);
            ClassSQL.Aventure(this, 2);
            ClassSQL.FPS(this, 2);
            ClassSQL.MMORPG(this, 2);
            ClassSQL.Racing(this, 2);
            ClassSQL.RPG(this, 2);
            ClassSQL.Simulation(this, 2);
            ClassSQL.Strategy(this, 2);
            ClassSQL.Survival(this, 2);
        }

        private void playtime_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ClassSQL.topgame_playtime(this, 2);
        }

        private void playtimename_Click(object sender, RoutedEventArgs e)
        {
            ClassSQL.topgame_playtime(this, 1);
        }
    }
}
