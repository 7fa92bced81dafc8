using System.Windows;
using System.Windows.Controls;

namespace MetroGS.Pages
{
    public partial class UCSearch : UserControl
    {
        AppClass.SQL ClassSQL = new AppClass.SQL();

        public UCSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists the games whose name holds the typed text; an empty box lists every game.
        /// </summary>
        private void bu_search_Click(object sender, RoutedEventArgs e)
        {
            ClassSQL.gamessearch(this, "SELECT * FROM gamecentral WHERE gamename LIKE ? ORDER BY gamename", "%" + tb_search.Text + "%");
        }
    }
}
