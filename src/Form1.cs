/*
 * Reads a Shift_JIS settings file that defines categories, count options, the page range, URL
 * templates and regex patterns, then lets the user build a checked list of fetch entries, each a
 * category or keyword plus a row limit. The entries can be saved to and reloaded from a user file.
 * GetDataList and checkedListBox_main are parallel collections, and row i of the list box always
 * describes GetDataList[i]. When a fetch runs, each checked entry requests pages in turn, parses
 * prices, titles and dates with the configured patterns, and adds rows until the limit is reached,
 * parsing fails or the last page is done. It then writes the rows to a UTF-8 CSV. The fetch
 * button's caption also serves as the shared running/cancel flag.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;

namespace SURUGANOKAZE {
    public partial class Form1 : Form {
        // 読み込みファイル (システム)
        string FileSystem = "suruganokaze_system.ini";
        // 読み込みファイル (ユーザ)
        string FileUser = "suruganokaze_user.ini";
        // ファイル読み込み用セパレータ (ユーザ)
        string[] FileUserSplit = { "<<@>>" };

        // 製作者のHPのURL
        string URL = "http://maker-homepage.example/";

        // カテゴリURL格納用
        string CategoryUrl = "";
        // カテゴリID格納用
        List<string> CategoryID = new List<string>();
        // キーワードURL格納用
        string KeywordUrl = "";

        // 価格パース用
        string GetPRICE = "";
        // タイトルパース用
        string GetTITLE = "";
        // 発売日パース用
        string GetDATE = "";

        // 取得開始ページ用
        int StartPage = 1;
        // 取得終了ページ用
        int EndPage = 500;

        // 取得件数区分相互変換用数字
        List<int> GetNum = new List<int>();

        // ネット接続時に使用するサイトURL
        public string CheckOnlineURL = "https://www.google.com/";

        // ウィンドウ配置時のチェックボックスのリスト文字
        List<string> CheckBoxListOrigin = new List<string>();

        // データ取得時用のしおり
        List<StGetDataList> GetDataList = new List<StGetDataList>();

        // 構造体(データ取得時用のしおり)
        private struct StGetDataList {
            /// <summary>
            /// mode also indexes comboBox_mode.Items; Form1_Load puts the category mode at index 0.
            /// </summary>
            public int mode; // 取得モード (0:カテゴリ/1:キーワード)
            public string keyword; // キーワード (キーワード)
            public int category; // カテゴリ (カテゴリ)
            /// <summary>
            /// getnum indexes both comboBox_getnum.Items and GetNum, so one index gives the label
            /// and the row limit.
            /// </summary>
            public int getnum; // 取得件数区分 (取得件数区分)
        }

        // 構造体(パース時格納用)
        private struct SallData {
            public string title; // 販売名
            /// <summary>
            /// Holds -1 when the matched price text does not parse.
            /// </summary>
            public int price; // 値段
            public string salldate; // 発売日
        }

        /// <summary>
        /// Only builds the controls; all file reading happens in Form1_Load.
        /// </summary>
        public Form1() {
            InitializeComponent();
        }

        // フォームロード時
        private void Form1_Load(object sender,EventArgs e) {
            // フォームの大きさ変更不可に
            FormBorderStyle = FormBorderStyle.FixedSingle;

            // ウィンドウ終了時
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

            // ファイルの存在確認
            if (!File.Exists(FileSystem)) {
                // Form1 is the form passed to Application.Run, so closing it here ends the
                // application.
                MessageBox.Show(FileSystem + "が存在しません。","エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
                Close();
                return;
            }

            // ファイル読み込み開始
            using (StreamReader sr = new StreamReader(FileSystem,System.Text.Encoding.GetEncoding("Shift_JIS"))) {
                // A malformed line sets this flag; break inside the switch only leaves the switch,
                // so the outer loop checks the flag afterwards to stop reading.
                bool flg_error = false;
                while (!sr.EndOfStream) {
                    string line = sr.ReadLine();
                    string[] arr_line = LineSplit(line);
                    // The key is the text before the first '='; unknown keys and blank lines fall
                    // to default and are ignored.
                    switch (arr_line[0]) {
                        case "CATEGORYSTART":
                            // Rows up to the end marker are name=ID pairs; the name goes to
                            // comboBox_category and the ID to CategoryID at the same index, which
                            // is how a selected category index later finds its ID, e.g.
                            // "Books=123" adds "Books" and "123".
                            while (!sr.EndOfStream) {
                                line = sr.ReadLine();
                                // The end marker must match the whole line, including the trailing
                                // '='.
                                if (line == "CATEGORYEND=") {
                                    break;
                                }
                                string[] arr_line2 = LineSplit(line);
                                if (arr_line2.Length != 2) {
                                    flg_error = true;
                                    break;
                                }
                                comboBox_category.Items.Add(arr_line2[0]);
                                CategoryID.Add(arr_line2[1]);
                            }
                            break;
                        case "GETNUMSTART":
                            // Same shape for count options: the label goes to comboBox_getnum and
                            // the number to GetNum, so an option's index maps to its row limit;
                            // int.Parse throws on a non-numeric value instead of setting
                            // flg_error.
                            while (!sr.EndOfStream) {
                                line = sr.ReadLine();
                                if (line == "GETNUMEND=") {
                                    break;
                                }
                                string[] arr_line2 = LineSplit(line);
                                if (arr_line2.Length != 2) {
                                    flg_error = true;
                                    break;
                                }
                                comboBox_getnum.Items.Add(arr_line2[0]);
                                GetNum.Add(int.Parse(arr_line2[1]));
                            }
                            break;
                        case "STARTPAGE":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            StartPage = int.Parse(arr_line[1]);
                            break;
                        case "ENDPAGE":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            EndPage = int.Parse(arr_line[1]);
                            break;
                        case "CATEGORYURL":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            CategoryUrl = arr_line[1];
                            break;
                        case "KEYWORDURL":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            KeywordUrl = arr_line[1];
                            Console.WriteLine("KeywordURL=" + KeywordUrl);
                            break;
                        case "MODECATEGORY":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            // Inserted at index 0 so the category mode is item 0 wherever its line
                            // sits in the file, matching mode value 0 used elsewhere; MODEKEYWORD
                            // appends, so with one of each it becomes item 1.
                            comboBox_mode.Items.Insert(0,arr_line[1]);
                            break;
                        case "MODEKEYWORD":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            comboBox_mode.Items.Add(arr_line[1]);
                            break;
                        case "GETPRICE":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            GetPRICE = arr_line[1];
                            break;
                        case "GETTITLE":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            GetTITLE = arr_line[1];
                            break;
                        case "GETDATE":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            GetDATE = arr_line[1];
                            break;
                        case "URL":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            URL = arr_line[1];
                            break;
                        case "CheckOnlineURL":
                            if (arr_line.Length != 2) {
                                flg_error = true;
                                break;
                            }
                            CheckOnlineURL = arr_line[1];
                            break;
                        default:
                            break;
                    }
                    if (flg_error) {
                        break;
                    }
                }
                // Only malformed lines reach here; exceptions from int.Parse are not caught in
                // this method.
                if (flg_error) {
                    MessageBox.Show(FileSystem + "が壊れています。","エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
                    Close();
                    return;
                }
            }

            // ユーザファイルの存在確認
            if (File.Exists(FileUser)) {
                // Each non-empty line is mode, category index or keyword, count index and checked
                // flag joined by FileUserSplit, as SaveFileUser writes them, e.g.
                // 1<<@>>books<<@>>2<<@>>True is a checked keyword entry; lines with other than
                // four fields are skipped.
                using (StreamReader sr = new StreamReader(FileUser,System.Text.Encoding.GetEncoding("Shift_JIS"))) {
                    while (!sr.EndOfStream) {
                        string line = sr.ReadLine();
                        if (line.Length <= 0) {
                            continue;
                        }
                        string[] arr_line = line.Split(FileUserSplit,StringSplitOptions.None);
                        if (arr_line.Length != 4) {
                            continue;
                        }
                        StGetDataList sgdl = new StGetDataList();
                        sgdl.mode = int.Parse(arr_line[0]);
                        sgdl.getnum = int.Parse(arr_line[2]);
                        // The display text is rebuilt from the combo items, so the saved indexes
                        // must still exist in the lists loaded from the system file.
                        line = "【" + comboBox_mode.Items[sgdl.mode] + "】";
                        switch (sgdl.mode) {
                            case 0:
                                sgdl.category = int.Parse(arr_line[1]);
                                line += comboBox_category.Items[sgdl.category];
                                break;
                            case 1:
                                sgdl.keyword = arr_line[1];
                                line += sgdl.keyword;
                                break;
                        }
                        // The entry and its list row are added together, keeping the index match
                        // that delete, fetch and save rely on.
                        GetDataList.Add(sgdl);
                        line += " 【取得件数】" + comboBox_getnum.Items[sgdl.getnum];
                        checkedListBox_main.Items.Add(line);
                        // Only the exact text "True", as bool.ToString writes it, restores a
                        // checked row.
                        if (arr_line[3] == "True") {
                            checkedListBox_main.SetItemChecked(checkedListBox_main.Items.Count - 1,true);
                        }
                    }
                }
            }

            // 初期化
            comboBox_category.SelectedIndex = 0;
            // Setting comboBox_mode last fires comboBox_mode_SelectedIndexChanged, which shows the
            // category picker and hides the keyword box.
            comboBox_getnum.SelectedIndex = 0;
            comboBox_mode.SelectedIndex = 0;
        }

        // 一文字でスプリット (引数1個)
        private string[] LineSplit(string arg_line) {
            return LineSplit(arg_line,'=');
        }

        // 一文字でスプリット (引数2個)
        private string[] LineSplit(string arg_line,char arg_splitword) {
            // Splits at every separator and, when more than two pieces result, rejoins the tail
            // with '=' so only the first '=' divides key and value: "GETPRICE=a=b" gives
            // {"GETPRICE","a=b"}. A line with no separator returns one element.
            string[] arr_line = arg_line.Split(arg_splitword); // データを一つずつ格納
            if (arr_line.Length > 2) {
                string strtmp = arr_line[1];
                for (int i = 2; i < arr_line.Length; i++) {
                    strtmp += "=" + arr_line[i];
                }
                arr_line[1] = strtmp;
                arr_line = new string[2] { arr_line[0],arr_line[1] };
            }
            return arr_line;
        }

        // ファイル保存
        private bool SaveFileUser() {
            try {
                // Overwrites the user file in list order, one line per GetDataList entry, taking
                // the checked state from the list box row at the same index; any exception makes
                // the method return false.
                StreamWriter sw = new StreamWriter(FileUser,false,System.Text.Encoding.UTF8);
                int cnt = 0;
                string write;
                foreach (StGetDataList sgdl in GetDataList) {
                    write = sgdl.mode.ToString() + FileUserSplit[0];
                    if (sgdl.mode == 0) {
                        write += sgdl.category.ToString() + FileUserSplit[0];
                    }
                    else {
                        write += sgdl.keyword + FileUserSplit[0];
                    }
                    write += sgdl.getnum.ToString() + FileUserSplit[0] + checkedListBox_main.GetItemChecked(cnt).ToString();
                    sw.WriteLine(write);
                    cnt++;
                }
                sw.Close();
            }
            catch {
                return false;
            }
            return true;
        }

        // 取得対象選択時
        private void comboBox_mode_SelectedIndexChanged(object sender,EventArgs e) {
            // Both inputs sit at the same position, so exactly one of them is visible and enabled
            // for mode 0 or 1.
            switch(comboBox_mode.SelectedIndex){
                case 0:
                    comboBox_category.Visible = true;
                    comboBox_category.Enabled = true;
                    textBox_keyword.Visible = false;
                    textBox_keyword.Enabled = false;
                    break;
                case 1:
                    comboBox_category.Visible = false;
                    comboBox_category.Enabled = false;
                    textBox_keyword.Visible = true;
                    textBox_keyword.Enabled = true;
                    break;
            }
        }

        // 追加
        private void button_add_Click(object sender,EventArgs e) {
            // Only the field for the selected mode is set, leaving category at 0 or keyword at
            // null for the other; the new row starts unchecked.
            string str_list = "";
            StGetDataList sgdl = new StGetDataList();
            sgdl.mode = comboBox_mode.SelectedIndex;
            sgdl.getnum = comboBox_getnum.SelectedIndex;
            str_list = "【" + comboBox_mode.SelectedItem + "】";
            switch (comboBox_mode.SelectedIndex) {
                case 0:
                    sgdl.category = comboBox_category.SelectedIndex;
                    str_list += comboBox_category.SelectedItem.ToString();
                    break;
                case 1:
                    sgdl.keyword = textBox_keyword.Text;
                    str_list += textBox_keyword.Text;
                    break;
            }
            GetDataList.Add(sgdl);
            str_list = str_list + " 【取得件数】" + comboBox_getnum.SelectedItem.ToString();
            checkedListBox_main.Items.Add(str_list);
        }

        // 削除
        private void button_delete_Click(object sender,EventArgs e) {
            // Uses the highlighted row, not the checked ones; with nothing highlighted
            // SelectedIndex is -1 and nothing happens. Removing the same index from both
            // collections keeps them aligned.
            int i = checkedListBox_main.SelectedIndex;
            if (i < 0) {
                return;
            }
            checkedListBox_main.Items.RemoveAt(i);
            GetDataList.RemoveAt(i);
        }

        // 作成者のホームページに移行
        private void 制作者でっていうToolStripMenuItem_Click(object sender,EventArgs e) {
            // Opens URL, taken from the system file's URL key when present, through the shell.
            Process.Start(URL);
        }

        // 終了
        private void 終了ToolStripMenuItem_Click(object sender,EventArgs e) {
            Close();
        }

        // データ取得/キャンセル
        private void button_getdata_Click(object sender,EventArgs e) {
            // The caption reads "キャンセル" while GetDataDo runs and "データ取得" when idle; the connection
            // check runs only when starting, not when cancelling.
            if (button_getdata.Text != "キャンセル" && !CheckForInternetConnection()) {
                MessageBox.Show("インターネットに接続できません。","エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            if (button_getdata.Text == "キャンセル") {
                ButtonEnabled(false);
                // 取得中のループが終わるまで再開させない (GetDataDo の最後で有効に戻す)
                button_getdata.Enabled = false;
                // Only the caption changes; GetDataDo sees it at its next check, after the current
                // page request finishes.
                GetDataCanncel();
            }
            else {
                // With nothing checked the click does nothing and the controls stay enabled.
                if (checkedListBox_main.CheckedItems.Count > 0) {
                    ButtonEnabled(false);
                    GetDataDo();
                }
            }
        }

        // データ取得
        private async void GetDataDo() {
            string html;
            List<SallData> tmp_listsalldata;
            DateTime dt;
            string file_name;

            // From here on the caption is the cancel flag that the loops below poll.
            button_getdata.Text = "キャンセル";

            // チェックボックスを初期化
            CheckedListBoxReflash(" … [ 待機中 ]");

            // リストの数だけループ
            for (int i = 0; i < GetDataList.Count; i++) {
                // チェックされていないものは無視
                if (!checkedListBox_main.GetItemChecked(i)) {
                    continue;
                }
                // 任意のリスト取得
                StGetDataList sgdl = GetDataList[i];
                // キャンセル時
                if (button_getdata.Text == "データ取得") {
                    // A cancel seen between entries clears every row's status text and stops
                    // before the next entry.
                    CheckedListBoxReflash();
                    break;
                }
                html = "";
                string baseurl = "";
                // Mode 0 uses the category URL template; any other mode uses the keyword template.
                if (sgdl.mode == 0) {
                    baseurl = CategoryUrl;
                }
                else {
                    baseurl = KeywordUrl;
                }
                List<SallData> tmp_salldata = new List<SallData>(); // パース用の一時データのリスト
                // Pages run from StartPage to EndPage - 1, so with the defaults 1 and 500 that is
                // pages 1 to 499 unless the system file sets other values.
                for (int j = StartPage; j < EndPage; j++){
                    // HTMLデータ取得
                    CheckedListBoxSetOneLine(i,(" … [ HTML取得中:" + j + "ページ目]"));
                    // The template's <CATEGORY>, <KEYWORD> and <PAGE> placeholders receive the
                    // entry's category ID, URL-encoded keyword and page number; await frees the UI
                    // thread during the request and resumes on it, so the list box updates below
                    // run there.
                    html = await GetHtml(baseurl.Replace("<CATEGORY>",CategoryID[sgdl.category]).Replace("<KEYWORD>",WebUtility.UrlEncode(sgdl.keyword)).Replace("<PAGE>",j.ToString()));
                    // キャンセル時
                    if (button_getdata.Text == "データ取得") {
                        // A cancel seen after a page request clears the status text and leaves the
                        // page loop; the check at the top of the outer loop then ends the run.
                        CheckedListBoxReflash();
                        break;
                    }
                    // HTMLデータ取得失敗時
                    if (html == "") {
                        CheckedListBoxSetOneLine(i,(" … [ データ取得失敗 ]"));
                        // A failed page is skipped and the next page is tried; a failed last page
                        // still saves what the earlier pages gave.
                        if (j < EndPage - 1 || tmp_salldata.Count <= 0) {
                            continue;
                        }
                    }
                    // HTMLデータ取得成功時
                    // HTMLを解析
                    CheckedListBoxSetOneLine(i,(" … [ データ解析開始 ]"));
                    // 取得したHTMLを解析
                    tmp_listsalldata = AnalaysHtml(html);
                    // データが取れなかった場合処理を抜ける (初めて)
                    if (tmp_listsalldata == null && tmp_salldata.Count <= 0) {
                        // Neither this page nor any earlier one produced rows, so the entry ends
                        // with no CSV.
                        CheckedListBoxSetOneLine(i,(" … [ データ解析失敗 ]"));
                        break;
                    }
                    // 取得結果をリストに格納
                    if (tmp_listsalldata != null) {
                        tmp_salldata.AddRange(tmp_listsalldata);             // 今のページのHTMLを解析したものを、一時パースリストに格納
                    }
                    // ページによるループ判定
                    if (tmp_listsalldata == null || tmp_salldata.Count <= 0 || tmp_salldata.Count >= GetNum[sgdl.getnum] || j >= EndPage - 1) {
                        // データが取れなかった場合抜ける (残りのデータか、今までに取れたデータが)
                        // もしくは
                        // 取得件数が設定値を超えた場合抜ける
                        // もしくは
                        // 最後のページの場合抜ける
                        CheckedListBoxSetOneLine(i,(" … [ CSV保存中:" + tmp_salldata.Count + "件 ]"));
                        dt = DateTime.Now;
                        // The file name is the entry's display text, with characters not allowed in
                        // file names replaced by '_', plus the current time with '/' and ':' removed;
                        // for example "2024/01/05 12:30:00" becomes "20240105 123000".
                        file_name = string.Join("_",CheckedListBoxReflashOneLine(i).Split(Path.GetInvalidFileNameChars())) + dt.ToString().Replace("/","").Replace(":","") + ".csv";
                        // OutCSV returns false on any write exception; either way this entry's
                        // page loop ends.
                        if (OutCSV(tmp_salldata,file_name)) {
                            //CSV出力成功時
                            CheckedListBoxSetOneLine(i,(" … [ 完了:" + tmp_salldata.Count + "件 ]"));
                            break;
                        }
                        else {
                            //CSV出力失敗時
                            CheckedListBoxSetOneLine(i,(" … [ CSV保存失敗 ]"));
                            break;
                        }
                    }
                    else {
                        // 継続
                        CheckedListBoxSetOneLine(i,(" … [ データ解析中:" + tmp_salldata.Count + "件 ]"));
                    }
                } // ページによるループ判定、ここまで
            } // 任意のリストのループ判定、ここまで

            // Restores the idle caption and controls once all entries finish or a cancel is
            // seen; a cancel leaves them disabled until then.
            button_getdata.Text = "データ取得";
            ButtonEnabled(true);
            button_getdata.Enabled = true;
        }

        // ボタンの有効化
        private void ButtonEnabled(bool arg_flag) {
            // Locks editing of the entry list during a fetch; the mode, category, keyword and
            // count inputs and the menu are left as they are.
            button_add.Enabled = arg_flag;
            button_delete.Enabled = arg_flag;
            checkedListBox_main.Enabled = arg_flag;
            button_selectall.Enabled = arg_flag;
        }

        // CSV出力
        private bool OutCSV(List<SallData> arg_salldata,string arg_filename) {
            try {
                // Writes a header, then one line per row with title, price and date joined by
                // commas; a title or date that was never matched becomes an empty field.
                StreamWriter sw = new StreamWriter(arg_filename,false,System.Text.Encoding.UTF8);
                sw.WriteLine("タイトル,値段,発売日");
                foreach (SallData tmp in arg_salldata) {
                    sw.WriteLine(tmp.title + "," + tmp.price + "," + tmp.salldate);
                }
                sw.Close();
            }
            catch {
                return false;
            }
            return true;
        }

        // チェックボックスリストを一括変更
        private void CheckedListBoxReflash() {
            // An empty suffix removes the status text from every row.
            CheckedListBoxReflash("");
        }

        private void CheckedListBoxReflash(string arg_str) {
            // Gives every row the same suffix; CheckedListBoxReflashOneLine appends it only to
            // checked rows.
            for (int i = 0; i < GetDataList.Count; i++) {
                CheckedListBoxSetOneLine(i,arg_str);
            }
        }

        // 一行分の表示文字列を変更 (チェック状態は保持)
        private void CheckedListBoxSetOneLine(int arg_num,string arg_str) {
            // The check state is read before the item text is replaced and set again afterwards.
            bool flg_check = checkedListBox_main.GetItemChecked(arg_num);
            checkedListBox_main.Items[arg_num] = CheckedListBoxReflashOneLine(arg_num,arg_str);
            checkedListBox_main.SetItemChecked(arg_num,flg_check);
        }

        // 一行分の表示文字列を作成
        private string CheckedListBoxReflashOneLine(int arg_num) {
            return CheckedListBoxReflashOneLine(arg_num,"");
        }

        private string CheckedListBoxReflashOneLine(int arg_num,string arg_str) {
            // Rebuilds the text in the same format that Form1_Load and button_add_Click produce,
            // "【mode】category or keyword 【取得件数】count", then appends arg_str only if the row is
            // checked.
            StGetDataList sgdl = GetDataList[arg_num];
            string line = "【" + comboBox_mode.Items[sgdl.mode] + "】";
            switch (sgdl.mode) {
                case 0:
                    line += comboBox_category.Items[sgdl.category];
                    break;
                case 1:
                    line += sgdl.keyword;
                    break;
            }
            line += " 【取得件数】" + comboBox_getnum.Items[sgdl.getnum];
            if (checkedListBox_main.GetItemChecked(arg_num)) {
                line += arg_str;
            }
            return line;
        }

        // データ取得キャンセル
        private void GetDataCanncel() {
            // The caption is the only cancel signal; GetDataDo polls it after each page request
            // and between entries.
            button_getdata.Text = "データ取得";
        }

        // HTML取得
        public async Task<string> GetHtml(string url) {
            if (url.IndexOf("http://") + url.IndexOf("https://") == 0) {
                return "";
            }
            // The request runs on a thread-pool thread, and the body is decoded as UTF-8; a
            // failure to create the request or read the response yields "", which GetDataDo treats
            // as a failed page.
            return await Task.Run(() => {
                HttpWebRequest request;
                try {
                    request = (HttpWebRequest)WebRequest.Create(url);
                }
                catch {
                    return "";
                }

                string html_code = "";
                try {
                    using (HttpWebResponse responce = (HttpWebResponse)request.GetResponse()) {
                        using (Stream stream = responce.GetResponseStream()) {
                            using (StreamReader reader = new StreamReader(stream,System.Text.Encoding.UTF8)) {
                                html_code = reader.ReadToEnd();
                            }
                        }
                    }
                }
                catch {
                    return "";
                }
                return html_code;
            });
        }

        // ネット接続の可否確認
        public bool CheckForInternetConnection() {
            try {
                // Returns true if a stream to CheckOnlineURL opens, false on any exception; the
                // system file can replace the default address.
                using (WebClient client = new WebClient()) {
                    using (client.OpenRead(CheckOnlineURL)) {
                        return true;
                    }
                }
            }
            catch {
                return false;
            }
        }

        // パース
        private List<SallData> AnalaysHtml(string arc_html) {
            List<SallData> tmp_salldata = new List<SallData>();
            // Price
            MatchCollection tmp_matchcollection = Regex.Matches(arc_html,GetPRICE);
            foreach (Match match in tmp_matchcollection) {
                SallData arr_tmp = new SallData();
                try {
                    arr_tmp.price = int.Parse(match.Groups["price"].Value.Replace(",",""));
                }
                catch {
                    arr_tmp.price = -1;
                }
                finally {
                    tmp_salldata.Add(arr_tmp);
                }
            }
            // No price match means no rows, which the caller sees as null.
            if (tmp_salldata.Count <= 0) {
                return null;
            }
            // Title
            tmp_matchcollection = Regex.Matches(arc_html,GetTITLE);
            int count = 0;
            // Titles are paired with prices by position; title matches beyond the price matches
            // are ignored.
            foreach (Match match in tmp_matchcollection) {
                if (count >= tmp_salldata.Count) {
                    break;
                }
                // Writes the row count, the index, that row's price and the matched title to the
                // console.
                Console.WriteLine(tmp_salldata.Count + " @ " + count + " @ " + tmp_salldata[count].price + " @ " + match.Groups["title"].Value);
                // SallData is a struct, so each row is copied out, changed and written back into
                // the list.
                SallData arr_tmp = tmp_salldata[count];
                arr_tmp.title = match.Groups["title"].Value;
                tmp_salldata[count] = arr_tmp;
                count++;
            }
            // Date
            tmp_matchcollection = Regex.Matches(arc_html,GetDATE);
            count = 0;
            // Dates are paired by position too; fewer matches leave later rows with a null date,
            // and extra matches are ignored.
            foreach (Match match in tmp_matchcollection) {
                if (count >= tmp_salldata.Count) {
                    break;
                }
                SallData arr_tmp = tmp_salldata[count];
                arr_tmp.salldate = match.Groups["date"].Value;
                tmp_salldata[count] = arr_tmp;
                count++;
            }
            return tmp_salldata;
        }

        // アプリの終了
        private void Application_ApplicationExit(object sender,EventArgs e) {
            // ウィンドウ終了時のイベントを解除
            Application.ApplicationExit -= Application_ApplicationExit;
        }

        // 全選択
        private void button_selectall_Click(object sender,EventArgs e) {
            // Switches on the caption, not on the actual check states, so each click flips the
            // caption and checks or unchecks all rows whatever was changed by hand.
            switch (button_selectall.Text) {
                case "全選択":
                    button_selectall.Text = "全解除";
                    for (int i = 0; i < checkedListBox_main.Items.Count; i++) {
                        checkedListBox_main.SetItemChecked(i,true);
                    }
                    break;
                case "全解除":
                    button_selectall.Text = "全選択";
                    for (int i = 0; i < checkedListBox_main.Items.Count; i++) {
                        checkedListBox_main.SetItemChecked(i,false);
                    }
                    break;
            }
        }

        // ファイル保存
        private void ユーザデータ保存ToolStripMenuItem_Click(object sender,EventArgs e) {
            // Reports the result of SaveFileUser in a message box.
            if (SaveFileUser()) {
                MessageBox.Show("ユーザデータを保存しました。","完了",MessageBoxButtons.OK,MessageBoxIcon.None);
            }
            else {
                MessageBox.Show("ユーザデータを保存できませんでした。","エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }
    }
}
