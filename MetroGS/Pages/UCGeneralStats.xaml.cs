/*
 * Fills the statistics page when it loads: one AppClass.SQL instance is handed the page in each of
 * seven query calls, made in a fixed order, and none of them returns a value.
 */
using System.Windows;
using System.Windows.Controls;

namespace MetroGS.Pages
{
    public partial class UCGeneralStats : UserControl
    {
        /// <summary>
        /// Created with the page, so every call in the Loaded handler goes through this same
        /// instance.
        /// </summary>
        AppClass.SQL ClassSQL = new AppClass.SQL();

        public UCGeneralStats()
        {
            InitializeComponent();
        }

        /// <summary>
        /// total_game must run before total_gamecompleted, which divides by the count it leaves.
        /// </summary>
        private void UC_generalstats_Loaded(object sender, RoutedEventArgs e)
        {
            ClassSQL.total_gamestime(this);
            ClassSQL.avg_gamestime(this);
            ClassSQL.total_gamestimeday(this);
            ClassSQL.total_gamestimeweek(this);
            ClassSQL.total_gamestimemonth(this);
            ClassSQL.total_game(this);
            ClassSQL.total_gamecompleted(this);
        }
    }
}
