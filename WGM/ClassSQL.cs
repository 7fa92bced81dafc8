/*
 * Reads and writes an Access database through one shared OLE DB connection, which each method
 * opens and closes again before it returns. Game lists are filled from gamecentral rows.
 * gamesresult copies one row's columns into shared string fields, which datarefresh, gamestart and
 * gamescomplecal then read, so it has to run before those fields are used. The statistics page
 * gets sums, averages, counts and rankings from the timetrack session rows, filtered by day, week,
 * month and year. completionstatus and gamestime write their text into further shared fields,
 * which datarefresh puts on screen right after calling them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Media.Imaging;
using System.IO;
using System.Globalization;
using System.Diagnostics;
using WGM.Properties;

namespace WGM
{
    /// <summary>
    /// Holds the connection and the result fields as instance state, so calls on one instance share
    /// them. Opening the connection while another call holds it open throws, so these methods run
    /// one after another and never nested while the connection is open.
    /// </summary>
    class ClassSQL
    {
        /// <summary>
        /// Points the Jet 4.0 provider at the database file in the Resources folder under the
        /// application's base directory. Each method opens this connection at its start and closes
        /// it at its end, so between calls it is closed and the next Open succeeds.
        /// </summary>
        OleDbConnection conn = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + AppDomain.CurrentDomain.BaseDirectory + @"\Resources\gamesdb.mdb");


        //sqlresult1 - gamename
        //sqlresult2 - rsavegame
        //sqlresult3 - rcompany
        //sqlresult4 - rcomprel
        //sqlresult5 - rreldate
        //sqlresult6 - rtype
        //sqlresult7 - rnote
        //sqlresult8 - rthegood
        //sqlresult9 - rthebad
        //sqlresult10 - rdescp
        //sqlresult11 - rexe
        //sqlresult12 - lastplayed
        //sqlresult13 - completed
        //sqlresult14 - playweek
        //sqlresult15 - playmonth
        //sqlresult16 - completedresult
        //sqlresult17 - completedstatus
        //sqlresult18 - favorite
        //sqlresultt1 - Total Time Played in Min
        //sqlresultt2 - Total Time Played Hours
        //sqlresultt3 - Completed Stats

        String sqlresult1 = "", sqlresult2 = "", sqlresult3 = "", sqlresult4 = "", sqlresult5 = "", sqlresult6 = "", sqlresult7 = "", sqlresult8 = "", sqlresult9 = "", sqlresult10 = "", sqlresult11 = "", sqlresult12 = "", sqlresult13 = "", sqlresult14 = "", sqlresult15 = "", sqlresult16 = "", sqlresult17 = "", sqlresult18 = "";
        /// <summary>
        /// sqlresultt4 keeps the library count written by total_game, and total_gamecompleted reads
        /// it back. sqlresultt5 keeps the completed count. All of them start empty, and each keeps
        /// its last value until the method that writes it runs again.
        /// </summary>
        String sqlresultt1 = "", sqlresultt2 = "", sqlresultt3 = "", sqlresultt4 = "", sqlresultt5 = "";

        //Get Rom Name from Database
        public void gamesfill(PageGames Window, String sql)
        {
            // Empties the list first, so a new query replaces the old entries instead of adding to
            // them.
            Window.listbox_gamelist.Items.Clear();
            // The caller passes the whole SELECT statement, and its rows must have the game name
            // as text in column 1.
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    // GetString needs a non-null text value. Any other value throws, which ends
                    // the loop through the catch with only the rows read so far in the list.
                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                }
            }
            catch (Exception e)
            {
                // On an error the method leaves through here, so the list keeps what was added so
                // far and no row is selected, while finally still closes the reader and the
                // connection.
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            // Selecting the first entry lets the page show that game's details at once.
            Window.listbox_gamelist.SelectedIndex = 0;
        }

        //Get Rom Name from Database - Special
        public void gamesfill_special(PageGames Window, String sql, String requirement)
        {
            // Same flow as gamesfill, but each row is filtered here in code by requirement and by
            // the ipstatus setting instead of in SQL.
            Window.listbox_gamelist.Items.Clear();
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            string str1, str2, str3, str4, str5, str6, str7;
            // Long date strings ("D" format, current culture) for today and the seven days before
            // it are compared as text with lastplayed. These matches work only when lastplayed was
            // stored in that same format and culture.
            String date = System.DateTime.Now.ToString("D");
            str1 = (DateTime.Now).AddDays(-1).ToString("D"); str2 = (DateTime.Now).AddDays(-2).ToString("D"); str3 = (DateTime.Now).AddDays(-3).ToString("D"); str4 = (DateTime.Now).AddDays(-4).ToString("D"); str5 = (DateTime.Now).AddDays(-5).ToString("D"); str6 = (DateTime.Now).AddDays(-6).ToString("D"); str7 = (DateTime.Now).AddDays(-7).ToString("D");
            String thisweek;
            // Week number with Monday as the first day and the first week holding at least four
            // days. It is turned into text so it can be compared with playweek.
            CultureInfo myCI = CultureInfo.CurrentCulture; Int32 weeknumber = myCI.Calendar.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday); thisweek = weeknumber.ToString();

            try
            {
                while (reader.Read() == true)
                {
                    // Columns 12 to 15 are read with GetString, so every row must hold non-null
                    // text there. Otherwise the catch ends the whole fill early.
                    sqlresult12 = reader.GetString(12); //lastplayed
                    sqlresult13 = reader.GetString(13); //completed
                    sqlresult14 = reader.GetString(14); //playweek
                    sqlresult15 = reader.GetString(15); //playmonth
                    // The requirement code chooses the filter. Any code other than IP, UF, US or
                    // CO adds no rows.
                    switch (requirement)
                    {
                        case "IP":
                            // IP with ipstatus "3" keeps games last played today or on one of the
                            // three days before, which is four dates in all.
                            if (Settings.Default.ipstatus == "3" && (sqlresult12 == date || sqlresult12 == str1 || sqlresult12 == str2 || sqlresult12 == str3))
                            {
                                Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                            }
                            // With "7" the window is today plus the seven days before, eight dates
                            // in all.
                            if (Settings.Default.ipstatus == "7")
                            {
                                if (sqlresult12 == date || sqlresult12 == str1 || sqlresult12 == str2 || sqlresult12 == str3 || sqlresult12 == str4 || sqlresult12 == str5 || sqlresult12 == str6 || sqlresult12 == str7)
                                {
                                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                }
                            }
                            // With "8" playweek must equal this week's number as text, for example
                            // "14". The year is not compared here.
                            if (Settings.Default.ipstatus == "8")
                            {
                                if (sqlresult14 == thisweek)
                                {
                                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                }
                            }
                            // With "31" playmonth must equal the current month as int.ToString
                            // gives it, so March matches "3" and not "03".
                            if (Settings.Default.ipstatus == "31")
                            {
                                if (sqlresult15 == DateTime.Today.Month.ToString())
                                {
                                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                }
                            }
                            break;

                        // UF is the complement of IP for the same ipstatus, but it drops completed
                        // games and games never played. Example with ipstatus "3": a game last
                        // played five days ago and not completed is listed here, while with "7" it
                        // would count as IP.
                        case "UF":
                            // All four recent dates must differ and completed must not be "Yes"
                            // before the never-played test below is made.
                            if (Settings.Default.ipstatus == "3" && (sqlresult12 != date && sqlresult12 != str1 && sqlresult12 != str2 && sqlresult12 != str3 && sqlresult13 != "Yes"))
                            {
                                if (sqlresult12 != "Never Played")
                                {
                                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                }
                            }
                            if (Settings.Default.ipstatus == "7")
                            {
                                // Same rule as for "3" with the eight-date window. The completed
                                // test sits inside the chain of date tests.
                                if (sqlresult12 != date && sqlresult12 != str1 && sqlresult12 != str2 && sqlresult12 != str3 && sqlresult12 != str4 && sqlresult13 != "Yes" && sqlresult12 != str5 && sqlresult12 != str6 && sqlresult12 != str7)
                                {
                                    if (sqlresult12 != "Never Played")
                                    {
                                        Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                    }
                                }
                            }
                            if (Settings.Default.ipstatus == "8")
                            {
                                // For week and month, "0" in playweek or playmonth marks a game
                                // with no play recorded, so such games are left out like the
                                // "Never Played" ones above.
                                if (sqlresult14 != thisweek && sqlresult14 != "0" && sqlresult13 != "Yes")
                                {
                                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                }
                            }
                            if (Settings.Default.ipstatus == "31")
                            {
                                if (sqlresult15 != DateTime.Today.Month.ToString() && sqlresult15 != "0" && sqlresult13 != "Yes")
                                {
                                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                }
                            }
                            break;

                        // US lists games whose lastplayed is "Never Played" and that are not
                        // marked completed.
                        case "US":
                            if (sqlresult12 == "Never Played")
                            {
                                if (sqlresult13 != "Yes")
                                {
                                    Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                                }
                            }
                            break;

                        // CO lists every completed game, whatever its last-played date.
                        case "CO":
                            if (sqlresult13 == "Yes")
                            {
                                Window.listbox_gamelist.Items.Add(reader.GetString(1)); //gamename
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            // Runs only when the loop ends without an exception, as the catch returns before this
            // line.
            Window.listbox_gamelist.SelectedIndex = 0;
        }

        //Get Rom Result from Database
        public void gamesresult(String sql)
        {
            // The caller's statement should match a single game. The fields below then describe
            // that game.
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            // When several rows match, the fields end up holding the last row; when none match,
            // they keep the values from the last game read, since they are shared fields. A NULL
            // cell reads as an empty string.
            try
            {
                while (reader.Read() == true)
                {
                    // Unlike gamesfill, the indexer with ToString accepts any column type. Columns
                    // 14 and 15 are not read here, so sqlresult14 and sqlresult15 keep what
                    // gamesfill_special last put in them.
                    sqlresult1 = reader[1].ToString();//gamename
                    sqlresult2 = reader[2].ToString();//rsavegame
                    sqlresult3 = reader[3].ToString();//rcompany
                    sqlresult4 = reader[4].ToString();//rcomprel
                    sqlresult5 = reader[5].ToString();//rreldate
                    sqlresult6 = reader[6].ToString();//rtype
                    sqlresult7 = reader[7].ToString();//rnote
                    sqlresult8 = reader[8].ToString();//rthegood
                    sqlresult9 = reader[9].ToString();//rthebad
                    sqlresult10 = reader[10].ToString();//rdescp
                    sqlresult11 = reader[11].ToString();//rexe
                    sqlresult12 = reader[12].ToString();//lastplayed
                    sqlresult13 = reader[13].ToString();//completed
                    sqlresult16 = reader[16].ToString();//completedresult
                    sqlresult17 = reader[17].ToString();//completedstatus
                    sqlresult18 = reader[18].ToString();//favorite
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // If a column read throws, the fields assigned earlier in that row already hold
                // the new values, while the rest keep their old ones.
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
        }

        //Data Refresh
        public void datarefresh(PageGames Window)
        {
            // With nothing selected the page is left as it is.
            if (Window.listbox_gamelist.SelectedIndex != -1)
            {
                String gamename, sql;
                gamename = Window.listbox_gamelist.SelectedItem.ToString();
                // Apostrophes are doubled so that a name such as one with "'s" still forms a valid
                // SQL string literal and matches its row.
                sql = "SELECT * FROM gamecentral WHERE gamename = '" + gamename.Replace("'", "''") + "'";
                // The extra tab is shown only for this one exact game name and is collapsed for
                // every other game.
                if (gamename == "Defiance")
                {
                    Window.tabitem_defiance.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    Window.tabitem_defiance.Visibility = System.Windows.Visibility.Collapsed;
                }
                // Must run before any sqlresult field is read below, or the page would show the
                // previously selected game.
                gamesresult(sql);
                Window.textbox_rtype.Text = sqlresult6;

                Window.combobox_type.Text = sqlresult6;
                // A favorite turns the switch on and disables the favorite menu item. Any other
                // value, including empty, does the reverse.
                if (sqlresult18 == "Yes")
                {
                    Window.switch_favorite.IsChecked = true;
                    Window.menuitem_favorite.IsEnabled = false;
                }
                else
                {
                    Window.switch_favorite.IsChecked = false;
                    Window.menuitem_favorite.IsEnabled = true;
                }
                if (sqlresult13 == "Yes")
                {
                    Window.checkbox_completed.IsChecked = true;
                }
                else
                {
                    Window.checkbox_completed.IsChecked = false;
                }

                string str1, str2, str3, str4, str5, str6, str7;
                // The same eight long-date strings as in gamesfill_special, but here the full
                // seven-day window always applies, whatever ipstatus says.
                str1 = (DateTime.Now).AddDays(-1).ToString("D"); str2 = (DateTime.Now).AddDays(-2).ToString("D"); str3 = (DateTime.Now).AddDays(-3).ToString("D"); str4 = (DateTime.Now).AddDays(-4).ToString("D"); str5 = (DateTime.Now).AddDays(-5).ToString("D"); str6 = (DateTime.Now).AddDays(-6).ToString("D"); str7 = (DateTime.Now).AddDays(-7).ToString("D");

                // A last-played date within the window gives "In Progress". Any other date text
                // gives "Unfinished".
                if (sqlresult12 == DateTime.Now.ToString("D") || sqlresult12 == str1 || sqlresult12 == str2 || sqlresult12 == str3 || sqlresult12 == str4 || sqlresult12 == str5 || sqlresult12 == str6 || sqlresult12 == str7)
                {
                    Window.textbox_rstatus.Text = "In Progress"; //Game is in Progress
                }
                else
                {
                    Window.textbox_rstatus.Text = "Unfinished"; //Game is Unfinished
                }

                // The later checks overwrite the status set above, so "Completed" wins over
                // "Unstarted", and both win over the date-based result. Example: a completed game
                // played yesterday shows "Completed".
                if (sqlresult12 == "Never Played")
                {
                    Window.textbox_rstatus.Text = "Unstarted"; //Game is Unstarted
                }

                if (sqlresult13 == "Yes")
                {
                    Window.textbox_rstatus.Text = "Completed"; //Display Completed

                    // "Prior to WGM" as the count is shown on its own, because no date is built
                    // for it. Any other count gets the latest completion text from
                    // completionstatus.
                    if (sqlresult16 != "Prior to WGM")
                    {
                        // Fills sqlresultt3 through its own query. It is called after gamesresult
                        // has already closed the connection, so its Open succeeds.
                        completionstatus(gamename);
                        // Example: a count of "2" and a last completion in month "3" give "2 Times
                        // / Last completed in March ..." followed by the day, year and completion
                        // type.
                        Window.textbox_rcompleted.Text = sqlresult16 + " Times / " + sqlresultt3;
                    }
                    else
                    {
                        Window.textbox_rcompleted.Text = sqlresult16;
                    }
                }
                else
                {
                    Window.textbox_rcompleted.Text = "Never Completed";
                }

                // "NOT SET" is the value that marks a missing savegame path. It also turns off the
                // backup menu item.
                if (sqlresult2 == "NOT SET")
                {
                    Window.textbox_rbackup.Text = "No"; Window.button_path.Content = "Set path to Savegame"; Window.menuitem_backup.IsEnabled = false; //Display No/Set Path/false
                }
                else
                {
                    Window.textbox_rbackup.Text = "Yes"; Window.button_path.Content = "Change path to Savegame"; Window.menuitem_backup.IsEnabled = true; //Display Yes/Change Path/true
                }
                // The same "NOT SET" value marks a missing executable path. The launch menu item
                // is enabled only when a path is set.
                if (sqlresult11 == "NOT SET")
                {
                    Window.button_exe.Content = "Set path to Exe"; Window.menuitem_launch.IsEnabled = false; //Display Set Path/false
                }
                else
                {
                    Window.button_exe.Content = "Change path to Exe"; Window.menuitem_launch.IsEnabled = true; //Display Change Path/true
                }
                Window.textbox_rcomp.Text = sqlresult3;
                Window.combobox_comp.Text = sqlresult3;
                Window.textbox_descp.Text = sqlresult10;//Display rdescp
                Window.textbox_descpedit.Text = sqlresult10;
                Window.textbox_rlastplayed.Text = sqlresult12; // Last Played
                // The play type is decided by overwriting: "Unknow" or "HDD" first, then "Steam"
                // if the path contains "steam", then "Wii" if it contains "Dolphin", so the last
                // match wins.
                if (sqlresult11 == "NOT SET")
                {
                    Window.textbox_rplaytype.Text = "Unknow";
                    Window.label_gamestart.Visibility = System.Windows.Visibility.Hidden;
                    Window.label_gamestart_text.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    Window.textbox_rplaytype.Text = "HDD";
                    Window.label_gamestart.Visibility = System.Windows.Visibility.Visible;
                    Window.label_gamestart_text.Visibility = System.Windows.Visibility.Visible;
                }
                // String.Contains compares case-sensitively, so only the lower-case "steam" in the
                // path selects this type.
                if (sqlresult11.Contains("steam"))
                {
                    Window.textbox_rplaytype.Text = "Steam";
                    Window.label_gamestart.Visibility = System.Windows.Visibility.Visible;
                    Window.label_gamestart_text.Visibility = System.Windows.Visibility.Visible;
                }
                if (sqlresult11.Contains("Dolphin"))
                {
                    Window.textbox_rplaytype.Text = "Wii";
                    Window.label_gamestart.Visibility = System.Windows.Visibility.Visible;
                    Window.label_gamestart_text.Visibility = System.Windows.Visibility.Visible;
                }

                // Fills sqlresultt1 and sqlresultt2 with the total playing time of this game,
                // which the next line joins with " / ".
                gamestime(gamename);

                Window.textbox_rplaytime.Text = sqlresultt1 + " / " + sqlresultt2;

                // The cover is looked up as a .jpg named exactly like the game in the Gamecover
                // folder.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + gamename + ".jpg"))
                {
                    Window.image_cover.Stretch = System.Windows.Media.Stretch.Fill;
                    Window.image_cover.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + gamename + ".jpg"));
                    // With a cover present the cover button is disabled. Without one, the default
                    // icon is shown and the button is enabled.
                    Window.button_cover.IsEnabled = false;
                }
                else
                {
                    Window.image_cover.Stretch = System.Windows.Media.Stretch.Uniform;
                    Window.image_cover.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Resources\\WGM_icon_dark.png"));
                    Window.button_cover.IsEnabled = true;
                }

                // Notes and the good and bad texts go into both the display controls and the edit
                // controls, so editing starts from the stored values.
                Window.combobox_note.Text = sqlresult7;
                Window.textbox_note.Text = sqlresult7;
                Window.textbox_thegood.Text = sqlresult8;//Display rthegood
                Window.textbox_thebad.Text = sqlresult9;//Display rthebad
            }
        }

        /// <summary>
        /// Builds the text about the latest completion of one game into sqlresultt3, which
        /// datarefresh shows next to the count.
        /// </summary>
        private void completionstatus(String gamename)
        {
            DataTable results = new DataTable();
            // If the connection is not open after this call, no query runs and results stays
            // empty, which the empty check below handles.
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // Only session rows that carry a completion status are read, in the order they were
                // recorded, so the last row below is the latest completion.
                sqlGetNameQuery.CommandText = "SELECT gamelink, completedstatus, completedtype, playday, playmonth, playyear FROM timetrack WHERE completedstatus Is Not Null AND gamelink = ? ORDER BY ID";
                // OLE DB binds ? placeholders by position, so this one value fills the single ? in
                // the text, and the parameter name is not used for matching.
                sqlGetNameQuery.Parameters.AddWithValue("@gamelink", gamename);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    // Load is skipped when no rows came back, so the table then has no rows and no
                    // columns. The row count check below catches that before any column is read.
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            // A game ticked as completed in the Edit tab has no completion row; it shows no date,
            // and no text left from the game shown before.
            if (results.Rows.Count == 0)
            {
                sqlresultt3 = "";
                return;
            }

            //Get result
            string completedtype = results.Rows[results.Rows.Count - 1]["completedtype"].ToString();
            // Every value is taken from the last row, which the ORDER BY ID makes the newest
            // completion.
            string year = results.Rows[results.Rows.Count - 1]["playyear"].ToString();
            string month = results.Rows[results.Rows.Count - 1]["playmonth"].ToString();
            string day = results.Rows[results.Rows.Count - 1]["playday"].ToString();

            // Month numbers 1 to 12 become English names. Any other value stays as the raw text.
            switch (month)
            {
                case "1": month = "January"; break;
                case "2": month = "February"; break;
                case "3": month = "March"; break;
                case "4": month = "April"; break;
                case "5": month = "May"; break;
                case "6": month = "June"; break;
                case "7": month = "July"; break;
                case "8": month = "August"; break;
                case "9": month = "September"; break;
                case "10": month = "October"; break;
                case "11": month = "November"; break;
                case "12": month = "December"; break;
            }
            // Example: month "3" and day "5" give "Last completed in March 5, " then the year, "
            // on " and the completion type.
            sqlresultt3 = "Last completed in " + month + " " + day + ", " + year + " on " + completedtype;

        }

        //Get Game Time
        private void gamestime(String gamename)
        {
            DataTable results = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // SUM over all of the game's sessions. With no sessions, SUM still returns one row
                // whose value is NULL.
                sqlGetNameQuery.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE gamelink = ?";
                sqlGetNameQuery.Parameters.AddWithValue("@gamelink", gamename);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            Int32 result;
            // Rows[0] exists because the aggregate always gives one row. A NULL total reads as an
            // empty string, TryParse fails, and result stays 0.
            Int32.TryParse(results.Rows[0]["TOTAL"].ToString(), out result);
            sqlresultt1 = result.ToString() + " Minutes";
            // Integer division truncates, so 135 minutes show as "135 Minutes" and "2 Hours".
            sqlresultt2 = (result / 60).ToString() + " Hours";
        }

        //Game Start
        public void gamestart(string sql)
        {
            // Loads the game's row so that sqlresult11 holds its executable path before the
            // launch.
            gamesresult(sql);
            try
            {
                // The working directory is set to the executable's own folder, so files the
                // program opens by relative path are found next to it.
                Process.Start(new ProcessStartInfo(sqlresult11) { WorkingDirectory = Path.GetDirectoryName(sqlresult11) });
            }
            catch (Exception e)
            {
                // A failed launch, for example with the path "NOT SET", is only written to the
                // console, and the method returns without a message to the user.
                Console.WriteLine(e.Message);
                return;
            }
        }

        //Game Update
        public void gamesupdate(string sql)
        {
            // This runs any SQL it is given; if the statement fails, the exception goes to the
            // caller and the shared connection is still closed.
            conn.Open();
            try
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandText = sql;
                // The statement runs as text without parameters, so callers must double any quotes
                // in values themselves, as gamescomplecal does.
                sqlGetNameQuery.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }
        }

        //Get Stats

        public void total_gamestime(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // Sums every session of every game, with no filter by game or date.
                sqlGetNameQuery.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack";
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            Int32 result;
            // A NULL sum, when there are no sessions, leaves result at 0 and shows "0 Minutes / 0
            // Hours".
            Int32.TryParse(results.Rows[0]["TOTAL"].ToString(), out result);
            // Hours come from integer division, for example 135 minutes give "135 Minutes / 2
            // Hours".
            Window.textbox_playtime.Text = result.ToString() + " Minutes" + " / " + (result / 60).ToString() + " Hours";
        }

        public void total_gamestimeday(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            Int32 result;
            // The day of the month is matched together with the month and the year, so only
            // today's sessions are counted.
            result = DateTime.Today.Day;
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // The day is written into the SQL text, while month and year are bound to the two
                // ? marks. The parameters below must be added in that same order, since OLE DB
                // binds them by position.
                sqlGetNameQuery.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE playday=" + result + " AND playmonth = ? AND playyear = ?";
                sqlGetNameQuery.Parameters.AddWithValue("@playmonth", DateTime.Today.Month);
                sqlGetNameQuery.Parameters.AddWithValue("@playyear", DateTime.Today.Year);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            Int32.TryParse(results.Rows[0]["TOTAL"].ToString(), out result);
            // result is reused: it held the day, and TryParse has now replaced it with the total,
            // or 0 when the sum was NULL.
            Window.textbox_resumtoday.Text = result.ToString() + " Minutes" + " / " + (result / 60).ToString() + " Hours";
        }

        /// <summary>
        /// Total playing time in the current week of the current year, shown on the stats page.
        /// </summary>
        public void total_gamestimeweek(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            // The same week rule as in gamesfill_special, so this number matches what is compared
            // there with playweek.
            CultureInfo myCI = CultureInfo.CurrentCulture; Int32 result = myCI.Calendar.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // The week number goes into the SQL text. The year is bound to the single ?.
                sqlGetNameQuery.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE playweek=" + result + " AND playyear = ?";
                sqlGetNameQuery.Parameters.AddWithValue("@playyear", DateTime.Today.Year);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            Int32.TryParse(results.Rows[0]["TOTAL"].ToString(), out result);
            // The total replaces the week number in result before it is shown in minutes and whole
            // hours.
            Window.textbox_resumweek.Text = result.ToString() + " Minutes" + " / " + (result / 60).ToString() + " Hours";
        }

        /// <summary>
        /// Total playing time in the current month of the current year.
        /// </summary>
        public void total_gamestimemonth(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            Int32 result;
            // The month is matched together with the year, so earlier years are left out.
            result = DateTime.Today.Month;
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // The month number goes into the SQL text, for example playmonth=3 in March. The
                // year is bound to the ?.
                sqlGetNameQuery.CommandText = "SELECT SUM([sessiontime]) AS TOTAL FROM timetrack WHERE playmonth=" + result + " AND playyear = ?";
                sqlGetNameQuery.Parameters.AddWithValue("@playyear", DateTime.Today.Year);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            Int32.TryParse(results.Rows[0]["TOTAL"].ToString(), out result);
            // Same output as the other totals: a NULL sum shows 0, and hours are truncated.
            Window.textbox_resummonth.Text = result.ToString() + " Minutes" + " / " + (result / 60).ToString() + " Hours";
        }

        //Avg. Time Played

        public void avg_gamestime(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // AVG over every session row of all games, that is, the average length of one
                // session.
                sqlGetNameQuery.CommandText = "SELECT AVG([sessiontime]) AS AVERAGE FROM timetrack";
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            string result = results.Rows[0]["AVERAGE"].ToString();

            //Converstion: AVG of no sessions is NULL, read as an empty string, and shows 0
            double average;
            double.TryParse(result, out average);
            // One decimal with banker's rounding: an average of 12.25 shows as 12.2, and 12.35 as
            // 12.4.
            double value1 = Math.Round(average, 1, MidpointRounding.ToEven);

            Window.textbox_avg.Text = value1 + " Minutes";
        }

        //Most Played

        public void topgame(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // Sums every game's sessions and sorts from most to least. Only the first five
                // rows are read below, even though up to six are asked for.
                sqlGetNameQuery.CommandText = "SELECT TOP 6 timetrack.gamelink AS GameName, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack GROUP BY timetrack.gamelink ORDER BY Sum(timetrack.sessiontime) DESC;";
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            string value1 = "0", value2 = "0", value3 = "0", value4 = "0", value5 = "0";
            // With fewer than five games, reading a missing row throws and the empty catch stops
            // the filling there. The rest of the labels keep their earlier content, and their
            // values stay "0".
            try
            {
                Window.label_top1.Content = results.Rows[0]["GameName"].ToString(); Window.label_top11.Content = results.Rows[0]["SumOfsessiontime"].ToString() + " Minutes"; value1 = results.Rows[0]["SumOfsessiontime"].ToString();
                Window.label_top2.Content = results.Rows[1]["GameName"].ToString(); Window.label_top22.Content = results.Rows[1]["SumOfsessiontime"].ToString() + " Minutes"; value2 = results.Rows[1]["SumOfsessiontime"].ToString();
                Window.label_top3.Content = results.Rows[2]["GameName"].ToString(); Window.label_top33.Content = results.Rows[2]["SumOfsessiontime"].ToString() + " Minutes"; value3 = results.Rows[2]["SumOfsessiontime"].ToString();
                Window.label_top4.Content = results.Rows[3]["GameName"].ToString(); Window.label_top44.Content = results.Rows[3]["SumOfsessiontime"].ToString() + " Minutes"; value4 = results.Rows[3]["SumOfsessiontime"].ToString();
                Window.label_top5.Content = results.Rows[4]["GameName"].ToString(); Window.label_top55.Content = results.Rows[4]["SumOfsessiontime"].ToString() + " Minutes"; value5 = results.Rows[4]["SumOfsessiontime"].ToString();
            }
            catch (Exception)
            {
            }

            // The defaults of "0" let the total be built even when fewer than five rows exist.
            // Example: totals of 300, 200 and 100 minutes give 600.
            int result1 = Convert.ToInt32(value1);
            int result2 = Convert.ToInt32(value2);
            int result3 = Convert.ToInt32(value3);
            int result4 = Convert.ToInt32(value4);
            int result5 = Convert.ToInt32(value5);
            int result = result1 + result2 + result3 + result4 + result5;

            // The total covers only the games shown, not the whole library.
            Window.textbox_tpmp.Text = Convert.ToString(result) + " Minutes";

            // Covers are looked up by the name now in the label. A missing file leaves the image
            // as it was.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1.Content + ".jpg"))
            {
                Window.image_cover1.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2.Content + ".jpg"))
            {
                Window.image_cover2.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover2.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3.Content + ".jpg"))
            {
                Window.image_cover3.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover3.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4.Content + ".jpg"))
            {
                Window.image_cover4.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover4.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5.Content + ".jpg"))
            {
                Window.image_cover5.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover5.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5.Content + ".jpg"));
            }

        }

        /// <summary>
        /// Same as topgame, but only today's sessions are counted, and the results go to the
        /// controls ending in _1.
        /// </summary>
        public void topgame_day(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            Int32 result;
            result = DateTime.Today.Day;
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // The day is written into the text, and month and year fill the two ? marks in the
                // order they are added below.
                sqlGetNameQuery.CommandText = "SELECT TOP 6 timetrack.gamelink AS GameName, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack WHERE playday=" + result + " AND playmonth = ? AND playyear = ? GROUP BY timetrack.gamelink ORDER BY Sum(timetrack.sessiontime) DESC;";
                sqlGetNameQuery.Parameters.AddWithValue("@playmonth", DateTime.Today.Month);
                sqlGetNameQuery.Parameters.AddWithValue("@playyear", DateTime.Today.Year);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            string value1 = "0", value2 = "0", value3 = "0", value4 = "0", value5 = "0";
            // Days with fewer than five games played stop the filling at the first missing row, as
            // in topgame.
            try
            {
                Window.label_top1_1.Content = results.Rows[0]["GameName"].ToString(); Window.label_top11_1.Content = results.Rows[0]["SumOfsessiontime"].ToString() + " Minutes"; value1 = results.Rows[0]["SumOfsessiontime"].ToString();
                Window.label_top2_1.Content = results.Rows[1]["GameName"].ToString(); Window.label_top22_1.Content = results.Rows[1]["SumOfsessiontime"].ToString() + " Minutes"; value2 = results.Rows[1]["SumOfsessiontime"].ToString();
                Window.label_top3_1.Content = results.Rows[2]["GameName"].ToString(); Window.label_top33_1.Content = results.Rows[2]["SumOfsessiontime"].ToString() + " Minutes"; value3 = results.Rows[2]["SumOfsessiontime"].ToString();
                Window.label_top4_1.Content = results.Rows[3]["GameName"].ToString(); Window.label_top44_1.Content = results.Rows[3]["SumOfsessiontime"].ToString() + " Minutes"; value4 = results.Rows[3]["SumOfsessiontime"].ToString();
                Window.label_top5_1.Content = results.Rows[4]["GameName"].ToString(); Window.label_top55_1.Content = results.Rows[4]["SumOfsessiontime"].ToString() + " Minutes"; value5 = results.Rows[4]["SumOfsessiontime"].ToString();
            }
            catch (Exception)
            {
            }

            int result1 = Convert.ToInt32(value1);
            int result2 = Convert.ToInt32(value2);
            int result3 = Convert.ToInt32(value3);
            int result4 = Convert.ToInt32(value4);
            int result5 = Convert.ToInt32(value5);
            int result_01 = result1 + result2 + result3 + result4 + result5;

            // Total minutes of today's top five games. It is 0 when nothing was played today.
            Window.textbox_tpt.Text = Convert.ToString(result_01) + " Minutes";

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1_1.Content + ".jpg"))
            {
                Window.image_cover1_1.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover1_1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1_1.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2_1.Content + ".jpg"))
            {
                Window.image_cover2_1.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover2_1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2_1.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3_1.Content + ".jpg"))
            {
                Window.image_cover3_1.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover3_1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3_1.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4_1.Content + ".jpg"))
            {
                Window.image_cover4_1.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover4_1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4_1.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5_1.Content + ".jpg"))
            {
                Window.image_cover5_1.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover5_1.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5_1.Content + ".jpg"));
            }
        }

        /// <summary>
        /// Same as topgame for the current week number of this year, writing to the controls ending
        /// in _11.
        /// </summary>
        public void topgame_week(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            CultureInfo myCI = CultureInfo.CurrentCulture; Int32 result = myCI.Calendar.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // The week number goes into the SQL text, and the year is bound to the ?.
                sqlGetNameQuery.CommandText = "SELECT TOP 6 timetrack.gamelink AS GameName, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack WHERE playweek=" + result + " AND playyear = ? GROUP BY timetrack.gamelink ORDER BY Sum(timetrack.sessiontime) DESC;";
                sqlGetNameQuery.Parameters.AddWithValue("@playyear", DateTime.Today.Year);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            string value1 = "0", value2 = "0", value3 = "0", value4 = "0", value5 = "0";
            try
            {
                Window.label_top1_11.Content = results.Rows[0]["GameName"].ToString(); Window.label_top11_11.Content = results.Rows[0]["SumOfsessiontime"].ToString() + " Minutes"; value1 = results.Rows[0]["SumOfsessiontime"].ToString();
                Window.label_top2_11.Content = results.Rows[1]["GameName"].ToString(); Window.label_top22_11.Content = results.Rows[1]["SumOfsessiontime"].ToString() + " Minutes"; value2 = results.Rows[1]["SumOfsessiontime"].ToString();
                Window.label_top3_11.Content = results.Rows[2]["GameName"].ToString(); Window.label_top33_11.Content = results.Rows[2]["SumOfsessiontime"].ToString() + " Minutes"; value3 = results.Rows[2]["SumOfsessiontime"].ToString();
                Window.label_top4_11.Content = results.Rows[3]["GameName"].ToString(); Window.label_top44_11.Content = results.Rows[3]["SumOfsessiontime"].ToString() + " Minutes"; value4 = results.Rows[3]["SumOfsessiontime"].ToString();
                Window.label_top5_11.Content = results.Rows[4]["GameName"].ToString(); Window.label_top55_11.Content = results.Rows[4]["SumOfsessiontime"].ToString() + " Minutes"; value5 = results.Rows[4]["SumOfsessiontime"].ToString();
            }
            catch (Exception)
            {
            }

            int result_1 = Convert.ToInt32(value1);
            int result_2 = Convert.ToInt32(value2);
            int result_3 = Convert.ToInt32(value3);
            int result_4 = Convert.ToInt32(value4);
            int result_5 = Convert.ToInt32(value5);
            int final = result_1 + result_2 + result_3 + result_4 + result_5;

            // Adds only the up to five rows that were read.
            Window.textbox_tpw.Text = Convert.ToString(final) + " Minutes";

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1_11.Content + ".jpg"))
            {
                Window.image_cover1_11.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover1_11.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1_11.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2_11.Content + ".jpg"))
            {
                Window.image_cover2_11.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover2_11.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2_11.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3_11.Content + ".jpg"))
            {
                Window.image_cover3_11.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover3_11.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3_11.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4_11.Content + ".jpg"))
            {
                Window.image_cover4_11.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover4_11.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4_11.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5_11.Content + ".jpg"))
            {
                Window.image_cover5_11.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover5_11.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5_11.Content + ".jpg"));
            }
        }

        /// <summary>
        /// Same as topgame for the current month of this year, writing to the controls ending in
        /// _12.
        /// </summary>
        public void topgame_month(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            Int32 result;
            result = DateTime.Today.Month;
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // The month number goes into the SQL text, and the year is bound to the ?.
                sqlGetNameQuery.CommandText = "SELECT TOP 6 timetrack.gamelink AS GameName, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack WHERE playmonth=" + result + " AND playyear = ? GROUP BY timetrack.gamelink ORDER BY Sum(timetrack.sessiontime) DESC;";
                sqlGetNameQuery.Parameters.AddWithValue("@playyear", DateTime.Today.Year);
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            string value1 = "0", value2 = "0", value3 = "0", value4 = "0", value5 = "0";
            try
            {
                Window.label_top1_12.Content = results.Rows[0]["GameName"].ToString(); Window.label_top11_12.Content = results.Rows[0]["SumOfsessiontime"].ToString() + " Minutes"; value1 = results.Rows[0]["SumOfsessiontime"].ToString();
                Window.label_top2_12.Content = results.Rows[1]["GameName"].ToString(); Window.label_top22_12.Content = results.Rows[1]["SumOfsessiontime"].ToString() + " Minutes"; value2 = results.Rows[1]["SumOfsessiontime"].ToString();
                Window.label_top3_12.Content = results.Rows[2]["GameName"].ToString(); Window.label_top33_12.Content = results.Rows[2]["SumOfsessiontime"].ToString() + " Minutes"; value3 = results.Rows[2]["SumOfsessiontime"].ToString();
                Window.label_top4_12.Content = results.Rows[3]["GameName"].ToString(); Window.label_top44_12.Content = results.Rows[3]["SumOfsessiontime"].ToString() + " Minutes"; value4 = results.Rows[3]["SumOfsessiontime"].ToString();
                Window.label_top5_12.Content = results.Rows[4]["GameName"].ToString(); Window.label_top55_12.Content = results.Rows[4]["SumOfsessiontime"].ToString() + " Minutes"; value5 = results.Rows[4]["SumOfsessiontime"].ToString();
            }
            catch (Exception)
            {
            }

            int result_1 = Convert.ToInt32(value1);
            int result_2 = Convert.ToInt32(value2);
            int result_3 = Convert.ToInt32(value3);
            int result_4 = Convert.ToInt32(value4);
            int result_5 = Convert.ToInt32(value5);
            int final = result_1 + result_2 + result_3 + result_4 + result_5;

            // The sum covers the month's top five games only.
            Window.textbox_tpm.Text = Convert.ToString(final) + " Minutes";

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1_12.Content + ".jpg"))
            {
                Window.image_cover1_12.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover1_12.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top1_12.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2_12.Content + ".jpg"))
            {
                Window.image_cover2_12.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover2_12.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top2_12.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3_12.Content + ".jpg"))
            {
                Window.image_cover3_12.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover3_12.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top3_12.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4_12.Content + ".jpg"))
            {
                Window.image_cover4_12.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover4_12.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top4_12.Content + ".jpg"));
            }

            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5_12.Content + ".jpg"))
            {
                Window.image_cover5_12.Stretch = System.Windows.Media.Stretch.Fill;
                Window.image_cover5_12.Source = new BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "\\Gamecover\\" + Window.label_top5_12.Content + ".jpg"));
            }
        }

        //Game Completion
        public void gamescomplecal(string gamename)
        {
            // A null name becomes an empty string, and apostrophes are doubled for the SQL
            // literals built below.
            string safename = (gamename ?? "").Replace("'", "''");
            var sql = "SELECT * FROM gamecentral WHERE gamename = '" + safename + "'";
            // Reads the current count into sqlresult16 before any update is made.
            gamesresult(sql);

            // The count is moved from "Prior to WGM" or "0" to 1, and any count of 1 or more is
            // raised by one; the second test reads the count as it was before the first update.
            if (sqlresult16 == "Prior to WGM" || sqlresult16 == "0")
            {
                // Example: a count of "0" or "Prior to WGM" becomes '1' and the game is marked
                // completed.
                sql = "UPDATE gamecentral SET completed='Yes', completedresult='1' WHERE gamename = '" + safename + "'";
                gamesupdate(sql);
            }

            Int32 num;
            // "Prior to WGM" fails the parse, and "0" parses but is below 1, so neither gets a
            // second update. Example: "2" becomes "3". Any other text, including empty, changes
            // nothing.
            if (Int32.TryParse(sqlresult16, out num) && num >= 1)
            {
                num = num + 1;

                sql = "UPDATE gamecentral SET completed='Yes', completedresult='" + num + "' WHERE gamename = '" + safename + "'";
                gamesupdate(sql);
            }
        }

        //General Stats
        public void total_game(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // Count of a column counts only rows where gamename is not NULL.
                sqlGetNameQuery.CommandText = "SELECT Count(gamecentral.gamename) AS CountOfgamename FROM gamecentral";
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            sqlresultt4 = results.Rows[0]["CountOfgamename"].ToString();
            // sqlresultt4 keeps this count for total_gamecompleted, which must therefore run after
            // this method on the same instance.
            Window.textbox_gamelibrary.Text = sqlresultt4 + " Games";
        }

        public void total_gamecompleted(PageStats Window)
        {
            DataTable results = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // Games marked 'Broken' in gamecompatibility count as done as well, even when they
                // are not completed.
                sqlGetNameQuery.CommandText = "SELECT Count(gamecentral.gamename) AS CountOfgamename FROM gamecentral WHERE completed='Yes' OR gamecompatibility='Broken'";
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    results.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            //Get result
            sqlresultt5 = results.Rows[0]["CountOfgamename"].ToString();
            // sqlresultt5 is always a number here, since the count query returns one row.
            // sqlresultt4 holds a number only after total_game has run; while it is still empty,
            // Convert.ToInt32 cannot parse it.
            int result_1 = Convert.ToInt32(sqlresultt5);
            int result_2 = Convert.ToInt32(sqlresultt4);
            // The division is on integers before the value becomes decimal, so 7 of 30 shows 23%,
            // not 23.3%. An empty library shows 0%.
            decimal devresult = result_2 == 0 ? 0 : result_1 * 100 / result_2;
            // Example: 7 of 30 games shows "7 Games / 23% of the Library".
            Window.textbox_gamecompleted.Text = sqlresultt5 + " Games / " + devresult + "% of the Library";
        }

        //Tabs (Action)
        public void Action(PageStats Window, int mode)
        {
            // Mode 1 lists the 'Action' games by name and mode 2 by lastplayed. Only those two
            // modes set a query.
            Window.listview_action.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Action' ORDER BY gamename";
            }
            if (mode == 2)
            {
                // lastplayed is compared elsewhere as long date text, so this ORDER BY sorts by
                // that text, not by the calendar.
                sql = "SELECT * FROM gamecentral WHERE gametype='Action' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    // Each item is an anonymous object whose gamename and lastplayed properties
                    // the list view shows. Column 12 must be non-null text, or the catch ends the
                    // fill.
                    Window.listview_action.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            // Runs only when every row was read without an exception.
            Window.listview_action.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for the gametype value 'Aventure', filling listview_aventure.
        /// </summary>
        public void Aventure(PageStats Window, int mode)
        {
            Window.listview_aventure.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Aventure' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Aventure' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_aventure.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_aventure.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for gametype 'FPS', filling listview_fps.
        /// </summary>
        public void FPS(PageStats Window, int mode)
        {
            Window.listview_fps.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='FPS' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='FPS' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_fps.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_fps.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for gametype 'MMORPG', filling listview_mmorpg.
        /// </summary>
        public void MMORPG(PageStats Window, int mode)
        {
            Window.listview_mmorpg.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='MMORPG' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='MMORPG' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_mmorpg.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_mmorpg.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for gametype 'Racing', filling listview_racing.
        /// </summary>
        public void Racing(PageStats Window, int mode)
        {
            Window.listview_racing.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Racing' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Racing' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_racing.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_racing.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for gametype 'RPG', filling listview_rpg.
        /// </summary>
        public void RPG(PageStats Window, int mode)
        {
            Window.listview_rpg.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='RPG' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='RPG' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_rpg.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_rpg.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for gametype 'Simulation', filling listview_simulation.
        /// </summary>
        public void Simulation(PageStats Window, int mode)
        {
            Window.listview_simulation.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Simulation' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Simulation' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_simulation.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_simulation.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for gametype 'Strategy', filling listview_strategy.
        /// </summary>
        public void Strategy(PageStats Window, int mode)
        {
            Window.listview_strategy.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Strategy' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Strategy' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_strategy.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_strategy.SelectedIndex = 0;
        }

        /// <summary>
        /// Same as Action for gametype 'Survival', filling listview_survival.
        /// </summary>
        public void Survival(PageStats Window, int mode)
        {
            Window.listview_survival.Items.Clear();
            string sql = "";
            if (mode == 1)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Survival' ORDER BY gamename";
            }
            if (mode == 2)
            {
                sql = "SELECT * FROM gamecentral WHERE gametype='Survival' ORDER BY lastplayed";
            }
            OleDbCommand com = new OleDbCommand(sql, conn);
            conn.Open();
            OleDbDataReader reader = com.ExecuteReader();
            try
            {
                while (reader.Read() == true)
                {
                    Window.listview_survival.Items.Add(new { gamename = reader.GetString(1), lastplayed = reader.GetString(12) });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }
            finally
            {
                reader.Close();
                conn.Close();
            }
            Window.listview_survival.SelectedIndex = 0;
        }

        //Top Game Play Time
        public void topgame_playtime(PageStats Window, int mode)
        {
            // Lists every game with its total playing time and a rank. Mode 1 sorts the list by
            // name and mode 2 by playing time.
            Window.listview_tplaytime.Items.Clear();

            DataTable table1 = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                // In mode 1, table1 holds the games sorted by name. The alias keeps the column
                // named gamelink for the lookups below.
                if(mode == 1) { sqlGetNameQuery.CommandText = "SELECT timetrack.gamelink AS gamelink, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack GROUP BY timetrack.gamelink ORDER BY timetrack.gamelink"; }
                // In mode 2, table1 is already in ranking order, so a running counter gives each
                // rank.
                if(mode == 2) { sqlGetNameQuery.CommandText = "SELECT timetrack.gamelink, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack GROUP BY timetrack.gamelink ORDER BY Sum(timetrack.sessiontime) DESC"; }
                OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                if (reader.HasRows)
                {
                    table1.Load(reader);
                }
                reader.Close();
                conn.Close();
            }

            DataTable table2 = new DataTable();
            conn.Open();
            if (conn.State == System.Data.ConnectionState.Open)
            {
                OleDbCommand sqlGetNameQuery = conn.CreateCommand();
                sqlGetNameQuery.CommandType = CommandType.Text;
                if (mode == 1)
                {
                    // Only mode 1 needs this second copy, sorted by playing time, to look up each
                    // game's rank. In mode 2 the connection is opened and closed without a query.
                    sqlGetNameQuery.CommandText = "SELECT timetrack.gamelink, Sum(timetrack.sessiontime) AS SumOfsessiontime FROM timetrack GROUP BY timetrack.gamelink ORDER BY Sum(timetrack.sessiontime) DESC";
                    OleDbDataReader reader = sqlGetNameQuery.ExecuteReader();
                    if (reader.HasRows)
                    {
                        table2.Load(reader);
                    }
                    reader.Close();
                }
                conn.Close();
            }
            // table1count walks the rows shown, table2count scans the ranking table, rank holds
            // the number shown, and check marks that the current game's rank was found.
            int table1count = 0, table2count = 0, rank = 1, check = 0;
            try
            {
                // The loop has no exit condition of its own: it ends when table1count passes the
                // last row, Rows throws, and the catch below ends the method after writing the
                // message to the console.
                while (true)
                {
                    if (mode == 1)
                    {
                        while (check == 0)
                        {
                            // Mode 1 lists games alphabetically but numbers each by its rank in
                            // the play-time order: table2 is scanned from the top until the same
                            // gamelink is found, and rank counts the rows passed, so the rank
                            // is the 1-based position in table2.
                            if (table1.Rows[table1count]["gamelink"].ToString() == table2.Rows[table2count]["gamelink"].ToString())
                            {
                                // The item is added before rank is increased, so the rank is
                                // correct. Example: with A, B, C by name and C, A, B by time, the
                                // scan for A passes C at rank 1 and matches at rank 2, so A shows
                                // 2.
                                Window.listview_tplaytime.Items.Add(new { num = rank, gamename = table1.Rows[table1count]["gamelink"].ToString(), sumsession = table1.Rows[table1count]["SumOfsessiontime"].ToString() });
                                table1count = table1count + 1;
                                check = 1;
                            }
                            table2count = table2count + 1;
                            rank = rank + 1;
                        }
                        // The scan is reset so the next game is again looked up from the top of
                        // table2.
                        table2count = 0; rank = 1; check = 0;
                    }
                    if (mode == 2)
                    {
                        // In mode 2 each row's rank is its place in the time order, 1, 2, 3 and so
                        // on.
                        Window.listview_tplaytime.Items.Add(new { num = rank, gamename = table1.Rows[table1count]["gamelink"].ToString(), sumsession = table1.Rows[table1count]["SumOfsessiontime"].ToString() });
                        table1count = table1count + 1;
                        rank = rank + 1;
                    }
                }
            }
            catch (Exception e)
            {
                // Reached at the end of every run, because running past the last row is what stops
                // the loop.
                Console.WriteLine(e.Message);
            }
        }
    }
}
