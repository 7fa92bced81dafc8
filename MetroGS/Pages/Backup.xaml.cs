/*
 * Copies each game's save folder listed in the gamecentral table of the Access database into its
 * own folder under the configured backup path, and logs progress in a list. When the control is
 * initialized, it counts the rows whose save path is not "NOT SET" and uses that count as the
 * progress bar maximum and in the status text. A click reads the same rows on a background task
 * and copies each folder recursively with DirectoryCopy. Every UI update from that task goes back
 * through the Dispatcher. The summary, the re-enabled button and the filled progress bar follow
 * once the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using FirstFloor.ModernUI.Windows.Controls;
using FirstFloor.ModernUI.Presentation;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace MetroGS.Pages
{
    public partial class Backup : UserControl
    {
        /// <summary>
        /// Hold the current row's save path and game name. The background task writes them and the
        /// Dispatcher.Invoke lambdas read them. This works because Invoke waits for each lambda to
        /// finish before the loop moves on.
        /// </summary>
        string savepath = "";
        string gamename = "";
        /// <summary>
        /// Number of rows eligible for backup, counted in uc_backup_Initialized. It is read for the
        /// "n/total" status text and is also the progress bar maximum.
        /// </summary>
        int backupcount = 0;

        public Backup()
        {
            InitializeComponent();
        }

        private void bu_backup_Click(object sender, RoutedEventArgs e)
        {
            li_log.Items.Clear();
            // The button stays disabled until the task's finally block re-enables it, so a second
            // run is not started while this one is under way.
            bu_backup.IsEnabled = false;
            pb_backup.Value = 0;
            // These counters are locals captured by the task. backupcounting counts games started,
            // including those whose copy then fails. backupfailed counts every caught exception.
            int backupcounting = 0;
            int backupfailed = 0;

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + AppDomain.CurrentDomain.BaseDirectory + "\\DataContent\\gamesdb.mdb");
            var task = Task.Factory.StartNew(() =>
            {
                String sql = "SELECT * FROM gamecentral ORDER BY gamename";
                OleDbCommand da = new OleDbCommand(sql, conn);
                conn.Open();
                OleDbDataReader datareader = da.ExecuteReader();
                // WPF controls may only be changed on their own thread, so each log or progress
                // update from the task goes through Dispatcher.Invoke. Selecting and scrolling to
                // the last item keeps the newest entry in view, and the empty item is a spacer.
                Dispatcher.Invoke(() =>
                {
                    li_log.Items.Add("Backup to " + MetroGS.Properties.Settings.Default.backuppath + " has started");
                    li_log.SelectedIndex = li_log.Items.Count - 1;
                    li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                    li_log.Items.Add("");
                    li_log.SelectedIndex = li_log.Items.Count - 1;
                    li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                });

                try
                {
                    while (datareader.Read())
                    {
                        // A game that fails is logged and counted, and the next game is still
                        // copied.
                        try
                        {
                            // Rows whose save path column holds "NOT SET" are skipped without a
                            // log entry, matching the filter used to compute backupcount.
                            if (datareader.GetString(2) != "NOT SET")
                            {
                                gamename = datareader.GetString(1);
                                savepath = datareader.GetString(2);
                                Dispatcher.Invoke(() =>
                                {
                                    backupcounting++;
                                    // For example, the third eligible game of five shows "3/5 to
                                    // backup".
                                    tb_tb.Text = backupcounting.ToString() + "/" + backupcount.ToString() + " to backup";
                                    li_log.Items.Add("Backup of " + gamename + " was started from " + savepath);
                                    li_log.SelectedIndex = li_log.Items.Count - 1;
                                    li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                                });
                                // The destination is backuppath\gamename\; for example, backuppath
                                // "D:\Saves" and game "Foo" give "D:\Saves\Foo\". Existing files
                                // there are overwritten.
                                DirectoryCopy(savepath, MetroGS.Properties.Settings.Default.backuppath + "\\" + gamename + "\\", true);
                                Dispatcher.Invoke(() =>
                                {
                                    li_log.Items.Add("Backup of " + gamename + " was completed successfully");
                                    li_log.SelectedIndex = li_log.Items.Count - 1;
                                    li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                                    li_log.Items.Add("");
                                    li_log.SelectedIndex = li_log.Items.Count - 1;
                                    li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                                });
                                Dispatcher.Invoke(() =>
                                {
                                    // Only games that finished copying advance the bar; the
                                    // continuation at the end fills it anyway.
                                    pb_backup.Value += 1;
                                });
                            }
                        }
                        catch (Exception exc)
                        {
                            backupfailed++;
                            // The indexer with ToString is used here instead of GetString, so a
                            // DBNull name gives an empty string rather than a second exception
                            // inside the catch.
                            gamename = datareader[1].ToString();
                            Dispatcher.Invoke(() =>
                            {
                                li_log.Items.Add("Backup of " + gamename + " failed: " + exc.Message);
                                li_log.SelectedIndex = li_log.Items.Count - 1;
                                li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                            });
                        }
                    }
                }
                catch (Exception exc)
                {
                    // A failure outside a game's copy ends the loop, and the finally block reports
                    // it.
                    Console.WriteLine(exc.Message);
                    backupfailed++;
                }
                finally
                {
                    // Runs after a normal end or after the outer catch, closing the reader and
                    // connection before the summary is shown.
                    datareader.Close();
                    conn.Close();
                    Dispatcher.Invoke(() =>
                    {
                        tb_tb.Text = "Backup Completed";
                        li_log.SelectedIndex = li_log.Items.Count - 1;
                        li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                        // With backupfailed at 2, the log reads "Backup was completed with 2
                        // errors". The dialog's game count is backupcounting, so games that failed
                        // after starting are included in it.
                        string status = backupfailed == 0 ? "was completed successfully" : "was completed with " + backupfailed + " errors";
                        li_log.Items.Add("Backup " + status);
                        li_log.SelectedIndex = li_log.Items.Count - 1;
                        li_log.ScrollIntoView(li_log.Items[li_log.SelectedIndex]);
                        bu_backup.IsEnabled = true;
                        ModernDialog.ShowMessage("Backup of " + backupcounting.ToString() + " games " + status, "Backup Completed", MessageBoxButton.OK);
                    });

                }
            });
            // The continuation runs on the synchronization context captured at click time, which
            // is the UI thread, so it may set the bar directly. It sets the bar to Maximum however
            // many games were skipped or failed.
            task.ContinueWith(t => { pb_backup.Value = pb_backup.Maximum; }, TaskScheduler.FromCurrentSynchronizationContext());

        }

        /// <summary>
        /// Recursively copies a folder tree, creating each destination folder as needed. If the
        /// source is missing, dir.GetDirectories throws before anything is created, and that
        /// exception reaches the caller's per-game catch.
        /// </summary>
        private static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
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
                string tempPath = Path.Combine(destDirName, file.Name);
                // Path.Combine with one argument returns the name unchanged, so this is an exact,
                // case-sensitive comparison that skips only files named "Thumbs.db".
                if (Path.Combine(file.Name) != "Thumbs.db")
                    file.CopyTo(tempPath, true);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (copySubDirs)
            {
                foreach (DirectoryInfo subdir in dirs)
                {
                    string tempPath = Path.Combine(destDirName, subdir.Name);
                    // Each level passes the same flag on, so with true the whole tree is copied.
                    DirectoryCopy(subdir.FullName, tempPath, copySubDirs);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread when the control is initialized, counting eligible rows with the
        /// same query and "NOT SET" filter as the backup loop.
        /// </summary>
        private void uc_backup_Initialized(object sender, EventArgs e)
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + AppDomain.CurrentDomain.BaseDirectory +"\\DataContent\\gamesdb.mdb");
            String sql = "SELECT * FROM gamecentral ORDER BY gamename";
            OleDbCommand da = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader datareader = da.ExecuteReader();

                try
                {
                    while (datareader.Read())
                    {
                        if (datareader.GetString(2) != "NOT SET")
                        {
                            backupcount++;
                        }
                    }
                }
                catch (Exception exc)
                {
                    // A read error ends counting early, and the finally block still sets the
                    // maximum from the rows counted so far.
                    Console.WriteLine(exc.Message);
                }
                finally
                {
                    datareader.Close();
                    conn.Close();
                    pb_backup.Maximum = backupcount;
                    tb_tb.Text = backupcount.ToString() + " games to backup";
                }
        }

      

    }
}
