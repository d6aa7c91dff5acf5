// スタンドイン: ショップのWebサーバの代わり (本物のショップではない)。
// 小さなカタログを持ち、127.0.0.1 で検索結果ページ (カテゴリ指定 / キーワード指定、1ページ PageSize 件) を返す。
// ルートは CheckOnlineURL の接続確認に答える。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace ShopStub {
    /// <summary>
    /// Serves search result pages from the fixed catalogue over HttpListener on a background
    /// thread. With a page parameter it filters by category if one is given, else by keyword
    /// substring (a missing keyword matches every item), and emits up to PageSize items for that
    /// page. Without page it returns an empty body, which is how it answers the online check.
    /// </summary>
    public class ShopServer {
        // 1ページの件数
        public const int PageSize = 4;

        // カタログ (販売名, 値段, 発売日, カテゴリID)
        public static readonly (string title, int price, string date, string category)[] Catalogue = {
            ("風のクロニクル",6578,"2023/04/01","1"),
            ("星の海の冒険",4980,"2022/11/18","1"),
            ("ドラゴンの塔",2980,"2021/07/22","1"),
            ("迷宮探索者",1980,"2020/02/14","1"),
            ("空の城",7480,"2024/01/25","1"),
            ("風来の剣士",3278,"2019/09/05","1"),
            ("忍者ラン",880,"2018/03/30","1"),
            ("魔法学園",5500,"2023/12/07","1"),
            ("鉄道王国",4400,"2022/06/16","1"),
            ("海底都市",3980,"2021/10/28","1"),
            ("風の谷の記録",1540,"2020/05/20","2"),
            ("料理の基本",1100,"2019/01/10","2"),
            ("星座図鑑",2200,"2022/08/08","2"),
            ("夏の風景",3800,"2021/07/01","3"),
            ("夜明けの街",4180,"2023/03/15","3"),
        };

        HttpListener listener = new HttpListener();

        public ShopServer(string arg_prefix) {
            listener.Prefixes.Add(arg_prefix);
        }

        public void Start() {
            listener.Start();
            new Thread(() => {
                while (listener.IsListening) {
                    try {
                        Answer(listener.GetContext());
                    }
                    catch {
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() {
            listener.Close();
        }

        // 問い合わせに応じて結果ページを作る
        void Answer(HttpListenerContext context) {
            Dictionary<string,string> query = new Dictionary<string,string>();
            string raw = context.Request.RawUrl;
            foreach (string pair in raw.Substring(raw.IndexOf('?') + 1).Split('&')) {
                string[] arr_pair = pair.Split(new[] { '=' },2);
                if (arr_pair.Length == 2) {
                    query[arr_pair[0]] = WebUtility.UrlDecode(arr_pair[1]);
                }
            }
            StringBuilder html = new StringBuilder("<html><head><title>SHOP</title></head><body>\n");
            if (query.ContainsKey("page")) {
                int page = int.Parse(query["page"]);
                var items = Catalogue.Where(item => query.ContainsKey("category") ? item.category == query["category"] : item.title.Contains(query.ContainsKey("keyword") ? query["keyword"] : ""));
                foreach (var item in items.Skip((page - 1) * PageSize).Take(PageSize)) {
                    html.Append("<div class=\"item\"><p class=\"title\">" + item.title + "</p><p class=\"price\">" + item.price.ToString("#,0") + "円</p><p class=\"date\">" + item.date + "</p></div>\n");
                }
            }
            html.Append("</body></html>\n");
            byte[] body = Encoding.UTF8.GetBytes(html.ToString());
            context.Response.ContentType = "text/html; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body,0,body.Length);
            context.Response.Close();
        }

        static void Main(string[] args) {
            new ShopServer(args.Length > 0 ? args[0] : "http://127.0.0.1:18080/").Start();
            Console.WriteLine("ShopStub: listening");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
