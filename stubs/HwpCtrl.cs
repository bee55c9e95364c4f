// Stand-in for the word-processor ActiveX control (AxHWPCONTROLLib.AxHwpCtrl and HWPCONTROLLib's
// DHwpAction, DHwpParameterSet, DHwpCtrlCode). Not a word processor: it keeps named fields, tables,
// bookmarks and page settings so the project's code can run. See README.
//
// Its document is ONE XML file, the same whatever format Open / SaveAs / Save name ("HWP", "PDF",
// "HWPML2X", ...). Units are HWPUNIT (1/7200 inch). Hand-writable:
//   <HWPDOC>
//     <PAGEDEF LeftMargin="8504" RightMargin="8504" TopMargin="5668" BottomMargin="4252" HeaderLen="4252"
//              FooterLen="4252" GutterLen="0" GutterType="0" Landscape="0" PaperWidth="59528" PaperHeight="84188"/>
//     <TABLE OutsideMarginLeft="283" OutsideMarginRight="283" OutsideMarginTop="283" OutsideMarginBottom="283">
//       <CELL Name="0_0" RowAddr="0" ColAddr="0" RowSpan="1" ColSpan="1" Width="12000" Height="1000">text</CELL>
//       <CELL RowAddr="0" ColAddr="1" RowSpan="1" ColSpan="1" Width="12000" Height="1000"/>
//     </TABLE>
//     <FIELD Name="##00" CharHeight="1000">text</FIELD>
//     <BOOKMARK Name="#bafile"/>
//   </HWPDOC>
// - A field is a FIELD or a CELL with a non-empty Name; its text is the element's text. FIELD and
//   BOOKMARK may stand anywhere (top level, in a TABLE, in a CELL). CELLs are written row by row.
// - Missing PAGEDEF attributes are A4 portrait with the control's default margins (values above);
//   missing TABLE margins are 283; CharHeight (character height, default 1000) is optional.
// - The caret is the current field; TableRightCell / TableLowerCell move it between CELLs of its TABLE,
//   TableAppendRow adds an empty row below the caret's row and moves the caret into it, TableDeleteRow
//   removes the caret's row; every other Run action except Copy / Paste / Delete / DeleteLine changes nothing.
// - Texts are kept as saved, blanks included.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace HWPCONTROLLib
{
    public interface DHwpAction
    {
        object CreateSet();
        object GetDefault(DHwpParameterSet set);
        object Execute(DHwpParameterSet set);
    }

    public interface DHwpParameterSet
    {
        object Item(string itemId);
        void SetItem(string itemId, object value);
        object CreateItemSet(string itemId, string setId);
        bool ItemExist(string itemId);
    }

    public interface DHwpCtrlCode
    {
        object Next { get; }
        string ctrlid { get; }
        object Properties { get; }
        object GetAnchorPos(int type);
    }
}

namespace AxHWPCONTROLLib
{
    using HWPCONTROLLib;

    /// <summary>파라미터셋: 아이템 이름과 값. 위치셋이면 끼워넣을 자리(parent, after)도 갖는다.</summary>
    class HwpSet : DHwpParameterSet
    {
        public Dictionary<string, object> items = new Dictionary<string, object>();
        public XmlNode parent, after;

        public object Item(string itemId)
        {
            object v;
            return items.TryGetValue(itemId, out v) ? v : null;
        }
        public void SetItem(string itemId, object value) { items[itemId] = value; }
        /// <summary>이미 있는 하위셋은 그대로 돌려준다.</summary>
        public object CreateItemSet(string itemId, string setId)
        {
            var s = Item(itemId) as HwpSet;
            if (s == null)
            {
                s = new HwpSet();
                items[itemId] = s;
            }
            return s;
        }
        public bool ItemExist(string itemId) { return items.ContainsKey(itemId); }
    }

    class HwpAction : DHwpAction
    {
        AxHwpCtrl ctrl;
        string name;
        public HwpAction(AxHwpCtrl ctrl, string name)
        {
            this.ctrl = ctrl;
            this.name = name;
        }
        public object CreateSet() { return new HwpSet(); }
        public object GetDefault(DHwpParameterSet set)
        {
            ctrl.get_default(name, (HwpSet)set);
            return true;
        }
        public object Execute(DHwpParameterSet set) { return ctrl.execute(name, (HwpSet)set); }
    }

    /// <summary>책갈피 컨트롤 (BOOKMARK 요소).</summary>
    class HwpCtrlCode : DHwpCtrlCode
    {
        public AxHwpCtrl ctrl;
        public XmlElement el;
        public HwpCtrlCode next;

        public object Next { get { return next; } }
        public string ctrlid { get { return "bokm"; } }
        public object Properties
        {
            get
            {
                var p = new HwpSet();
                ((HwpSet)p.CreateItemSet("CtrlData", "BookMark")).SetItem("Name", el.GetAttribute("Name"));
                return p;
            }
        }
        /// <summary>책갈피 바로 앞 자리.</summary>
        public object GetAnchorPos(int type) { return ctrl.pos_set(el.ParentNode, el.PreviousSibling); }
    }

    public class AxHwpCtrl : Control, ISupportInitialize
    {
        static readonly string[] page_items = { "LeftMargin", "RightMargin", "TopMargin", "BottomMargin", "HeaderLen",
            "FooterLen", "GutterLen", "GutterType", "Landscape", "PaperWidth", "PaperHeight" };
        static readonly string[] page_a4 = { "8504", "8504", "5668", "4252", "4252", "4252", "0", "0", "0", "59528", "84188" };
        static readonly string[] table_margins = { "OutsideMarginLeft", "OutsideMarginRight", "OutsideMarginTop", "OutsideMarginBottom" };

        XmlDocument doc = new_doc();
        string path = "";
        XmlElement cur;                 // 현재 필드(셀)
        XmlNode pos_parent, pos_after;  // 끼워넣을 자리: pos_after 뒤, pos_after 가 null 이면 pos_parent 맨 앞, pos_parent 가 null 이면 문서 끝
        Dictionary<string, HwpSet> kept = new Dictionary<string, HwpSet>();
        HwpSet para_shape = new HwpSet();

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        static XmlDocument new_doc()
        {
            var d = new XmlDocument();
            d.AppendChild(d.CreateElement("HWPDOC"));
            return d;
        }
        static XmlDocument load_doc(string p)
        {
            try
            {
                var d = new XmlDocument { PreserveWhitespace = true };
                using (var f = File.OpenRead(p))
                {
                    d.Load(f);
                }
                // 요소 사이의 들여쓰기만 버린다 (빈칸뿐인 셀 글자는 남는다)
                foreach (XmlNode n in d.SelectNodes("//*[*]/text()[normalize-space()='']"))
                {
                    n.ParentNode.RemoveChild(n);
                }
                return d.DocumentElement == null ? null : d;
            }
            catch
            {
                return null;
            }
        }
        static int num(XmlElement e, string attr, int def = 0)
        {
            int v;
            return e != null && int.TryParse(e.GetAttribute(attr), out v) ? v : def;
        }
        static string str(HwpSet s, string item) { return Convert.ToString(s.Item(item)); }

        public bool Open(string path)
        {
            Invalidate();
            var d = load_doc(path);
            if (d == null)
            {
                return false;
            }
            doc = d;
            this.path = path;
            set_cur(null);
            return true;
        }
        /// <summary>형식(format, arg)과 상관없이 같은 XML 로 쓴다. "export" 가 아니면 현재 문서 경로가 된다.</summary>
        public bool SaveAs(string path, string format = "", object arg = null)
        {
            try
            {
                var ws = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false), NewLineHandling = NewLineHandling.Entitize };
                using (var f = new FileStream(path, FileMode.Create))
                using (var w = XmlWriter.Create(f, ws))
                {
                    doc.Save(w);
                }
            }
            catch
            {
                return false;
            }
            if (!Convert.ToString(arg).Contains("export"))
            {
                this.path = path;
            }
            return true;
        }
        public bool Save(bool saveIfDirty = true) { return path != "" && SaveAs(path); }
        public void Clear(object option)
        {
            Invalidate();
            doc = new_doc();
            path = "";
            set_cur(null);
        }

        /// <summary>Copy/Paste 는 현재 필드 글자를 클립보드로, Delete/DeleteLine 은 현재 필드를 비운다.</summary>
        public bool Run(string actionId)
        {
            switch (actionId)
            {
                case "Copy":
                    if (cur != null)
                    {
                        if (cur.InnerText == "") Clipboard.Clear();
                        else Clipboard.SetText(cur.InnerText);
                    }
                    break;
                case "Paste":
                    if (cur != null) cur.InnerText += Clipboard.GetText();
                    break;
                case "Delete":
                case "DeleteLine":
                    if (cur != null) cur.InnerText = "";
                    break;
                case "TableRightCell":
                case "TableLowerCell":
                    var c = next_cell(actionId == "TableLowerCell");
                    if (c != null) set_cur(c);
                    break;
                case "TableAppendRow":
                    if (cur != null && cur.Name == "CELL") append_row();
                    break;
                case "TableDeleteRow":
                    if (cur != null && cur.Name == "CELL") delete_row();
                    break;
            }
            return true;
        }
        /// <summary>표의 셀들 (문서 순서).</summary>
        static List<XmlElement> cells_of(XmlNode table)
        {
            var l = new List<XmlElement>();
            foreach (XmlNode n in table.ChildNodes)
            {
                if (n.Name == "CELL") l.Add((XmlElement)n);
            }
            return l;
        }
        /// <summary>현재 셀의 줄과 같은 모양의 빈 줄을 그 아래에 넣고, 같은 열의 새 셀로 간다. 아래 줄들은 한 줄씩 내려간다.</summary>
        void append_row()
        {
            int r = num(cur, "RowAddr");
            XmlElement last = null, to = null;
            var row = new List<XmlElement>();
            foreach (var c in cells_of(cur.ParentNode))
            {
                if (num(c, "RowAddr") > r) c.SetAttribute("RowAddr", (num(c, "RowAddr") + 1).ToString());
                else if (num(c, "RowAddr") == r) row.Add(last = c);
                else if (num(c, "RowAddr") + num(c, "RowSpan", 1) > r) c.SetAttribute("RowSpan", (num(c, "RowSpan", 1) + 1).ToString());
            }
            foreach (var c in row)
            {
                var e = doc.CreateElement("CELL");
                foreach (string a in new[] { "ColAddr", "ColSpan", "Width", "Height" })
                {
                    if (c.HasAttribute(a)) e.SetAttribute(a, c.GetAttribute(a));
                }
                e.SetAttribute("RowAddr", (r + 1).ToString());
                e.SetAttribute("RowSpan", "1");
                last = (XmlElement)cur.ParentNode.InsertAfter(e, last);
                if (c == cur) to = e;
            }
            set_cur(to);
        }
        /// <summary>현재 셀이 걸친 줄들을 지운다. 아래 줄들은 올라오고, 그 줄들에 걸친 셀은 줄어든다. 현재 셀은 없어진다.</summary>
        void delete_row()
        {
            int r = num(cur, "RowAddr"), n = num(cur, "RowSpan", 1);
            var table = cur.ParentNode;
            foreach (var c in cells_of(table))
            {
                int a = num(c, "RowAddr"), span = num(c, "RowSpan", 1), end = a + span;
                if (a >= r + n) c.SetAttribute("RowAddr", (a - n).ToString());
                else if (a >= r && end <= r + n) table.RemoveChild(c);
                else if (end > r)
                {
                    // 지운 줄에 걸친 만큼 줄인다
                    c.SetAttribute("RowAddr", Math.Min(a, r).ToString());
                    c.SetAttribute("RowSpan", (span - (Math.Min(end, r + n) - Math.Max(a, r))).ToString());
                }
            }
            set_cur(null);
        }
        /// <summary>오른쪽 셀은 표의 다음 CELL (마지막이면 첫 셀), 아래 셀은 같은 열 다음 행의 CELL.</summary>
        XmlElement next_cell(bool lower)
        {
            if (cur == null || cur.ParentNode.Name != "TABLE" || (lower && cur.Name != "CELL"))
            {
                return null;
            }
            XmlElement first = null;
            bool after = false;
            foreach (XmlNode n in cur.ParentNode.ChildNodes)
            {
                if (n == cur)
                {
                    after = true;
                    continue;
                }
                var c = n as XmlElement;
                if (c == null || c.Name != "CELL") continue;
                if (first == null) first = c;
                if (lower ? num(c, "ColAddr") == num(cur, "ColAddr") && num(c, "RowAddr") == num(cur, "RowAddr") + num(cur, "RowSpan", 1) : after)
                {
                    return c;
                }
            }
            return lower ? null : first;
        }
        void set_cur(XmlElement e)
        {
            cur = e;
            pos_parent = e == null ? null : e.ParentNode;
            pos_after = e;
        }
        void insert_at_pos(XmlNode n)
        {
            if (pos_parent == null) doc.DocumentElement.AppendChild(n);
            else if (pos_after == null) pos_parent.PrependChild(n);
            else pos_parent.InsertAfter(n, pos_after);
            pos_parent = n.ParentNode;
            pos_after = n;
        }

        /// <summary>이름의 필드들(문서 순서). "name{{n}}" 은 n 번째 하나.</summary>
        List<XmlElement> find(string name)
        {
            int n = -1;
            var m = Regex.Match(name, @"^(.*)\{\{(\d+)\}\}$");
            if (m.Success)
            {
                name = m.Groups[1].Value;
                n = int.Parse(m.Groups[2].Value);
            }
            var l = new List<XmlElement>();
            foreach (XmlElement e in doc.SelectNodes("//FIELD[@Name!=''] | //CELL[@Name!='']"))
            {
                if (e.GetAttribute("Name") == name) l.Add(e);
            }
            if (n >= 0)
            {
                l = n < l.Count ? new List<XmlElement> { l[n] } : new List<XmlElement>();
            }
            return l;
        }
        public bool MoveToField(string field, bool text = true, bool start = true, bool select = false)
        {
            var l = find(field);
            if (l.Count == 0)
            {
                return false;
            }
            set_cur(l[0]);
            return true;
        }
        /// <summary>이름들과 글자들은 \x02 로 구분. 같은 이름이 여럿이면 모두 채운다.</summary>
        public void PutFieldText(string fields, string text)
        {
            Invalidate();
            string[] ns = fields.Split('\x02');
            string[] ts = text.Split('\x02');
            for (int i = 0; i < ns.Length; i++)
            {
                foreach (var e in find(ns[i]))
                {
                    e.InnerText = i < ts.Length ? ts[i] : "";
                }
            }
        }
        public string GetFieldText(string fields)
        {
            var ts = new List<string>();
            foreach (string n in fields.Split('\x02'))
            {
                var l = find(n);
                ts.Add(l.Count > 0 ? l[0].InnerText : "");
            }
            return string.Join("\x02", ts);
        }
        /// <summary>모든 필드 이름을 문서 순서로 (같은 이름은 나올 때마다) \x02 로 잇는다.</summary>
        public string GetFieldList(int number = 0, int option = 0)
        {
            var ns = new List<string>();
            foreach (XmlElement e in doc.SelectNodes("//FIELD[@Name!=''] | //CELL[@Name!='']"))
            {
                ns.Add(e.GetAttribute("Name"));
            }
            return string.Join("\x02", ns);
        }
        public string GetCurFieldName(uint option = 0) { return cur == null ? "" : cur.GetAttribute("Name"); }
        /// <summary>셀이나 필드 안이면 그 이름을 바꾸고, 어느 것 안도 아니면 그 자리에 새 필드를 만들어 현재 필드로 한다.</summary>
        public bool SetCurFieldName(string field, uint option = 0, string direction = "", uint memo = 0)
        {
            if (cur != null)
            {
                cur.SetAttribute("Name", field);
            }
            else
            {
                var e = doc.CreateElement("FIELD");
                e.SetAttribute("Name", field);
                insert_at_pos(e);
                set_cur(e);
            }
            return true;
        }
        public bool FieldExist(string field) { return find(field).Count > 0; }
        /// <summary>새 이름이 ""이면 필드 이름을 없앤다 (글자는 남는다).</summary>
        public void RenameField(string oldname, string newname)
        {
            foreach (var e in find(oldname))
            {
                if (newname == "") e.RemoveAttribute("Name");
                else e.SetAttribute("Name", newname);
            }
        }

        public object CreateAction(string actionId) { return new HwpAction(this, actionId); }
        public object CreateSet(string setId) { return new HwpSet(); }

        XmlElement pagedef(bool create)
        {
            var e = (XmlElement)doc.DocumentElement.SelectSingleNode("PAGEDEF");
            if (e == null && create)
            {
                e = doc.CreateElement("PAGEDEF");
                doc.DocumentElement.PrependChild(e);
            }
            return e;
        }
        string page_value(string item)
        {
            var e = pagedef(false);
            return e != null && e.HasAttribute(item) ? e.GetAttribute(item) : page_a4[Array.IndexOf(page_items, item)];
        }
        XmlElement table_of_cur()
        {
            for (XmlNode n = cur; n != null; n = n.ParentNode)
            {
                if (n.Name == "TABLE") return (XmlElement)n;
            }
            return null;
        }

        /// <summary>GetDefault: 액션 이름에 따라 문서에서 채운다. 그 밖의 액션은 마지막 Execute 값.</summary>
        internal void get_default(string name, HwpSet s)
        {
            HwpSet k;
            if (kept.TryGetValue(name, out k))
            {
                foreach (var kv in k.items) s.items[kv.Key] = kv.Value;
            }
            if (name == "PageSetup")
            {
                var pd = (HwpSet)s.CreateItemSet("PageDef", "PageDef");
                foreach (string i in page_items) pd.SetItem(i, page_value(i));
            }
            else if (name == "TablePropertyDialog")
            {
                // 표 너비 = 0행 셀 너비 합, 높이 = 0열 셀 높이 합. 표 안이 아니면 채우지 않는다.
                var t = table_of_cur();
                if (t == null) return;
                int w = 0, h = 0;
                foreach (XmlNode n in t.ChildNodes)
                {
                    var c = n as XmlElement;
                    if (c == null || c.Name != "CELL") continue;
                    if (num(c, "RowAddr") == 0) w += num(c, "Width");
                    if (num(c, "ColAddr") == 0) h += num(c, "Height");
                }
                s.SetItem("Width", w);
                s.SetItem("Height", h);
                foreach (string m in table_margins) s.SetItem(m, num(t, m, 283));
                s.SetItem("TreatAsChar", num(t, "TreatAsChar"));
            }
            else if (name == "CellBorder")
            {
                if (!s.ItemExist("BorderTypeTop")) s.SetItem("BorderTypeTop", 1);
                if (!s.ItemExist("BorderWidthTop")) s.SetItem("BorderWidthTop", 1);
            }
            else if (name == "CharShape")
            {
                s.SetItem("Height", num(cur, "CharHeight", 1000));
            }
        }
        internal object execute(string name, HwpSet s)
        {
            switch (name)
            {
                case "PageSetup":
                    var pd = s.Item("PageDef") as HwpSet;
                    if (pd != null)
                    {
                        var e = pagedef(true);
                        foreach (var kv in pd.items) e.SetAttribute(kv.Key, Convert.ToString(kv.Value));
                    }
                    break;
                case "TablePropertyDialog":
                    var t = table_of_cur();
                    if (t != null && s.ItemExist("TreatAsChar")) t.SetAttribute("TreatAsChar", str(s, "TreatAsChar"));
                    break;
                case "CharShape":
                    CharShape = s;
                    break;
                case "AllReplace":
                    string f = str(s, "FindString"), r = str(s, "ReplaceString");
                    if (f == "") return false;
                    foreach (XmlNode n in doc.SelectNodes("//text()")) n.Value = n.Value.Replace(f, r);
                    break;
                case "Bookmark":
                    var b = doc.CreateElement("BOOKMARK");
                    b.SetAttribute("Name", str(s, "Name"));
                    insert_at_pos(b);
                    break;
                case "InsertText":
                    if (cur != null) cur.InnerText += str(s, "Text");
                    break;
                case "InsertFile":
                    return Insert(str(s, "FileName"));
                case "PrintToImage":
                    return print_image(str(s, "FileName"));
                default:
                    var k = new HwpSet();
                    foreach (var kv in s.items) k.items[kv.Key] = kv.Value;
                    kept[name] = k;
                    break;
            }
            return true;
        }
        /// <summary>용지 크기(1/75 HWPUNIT = 96dpi)의 흰 PNG 에 필드 글자들을 차례로 쓴다.</summary>
        bool print_image(string fname)
        {
            int w = int.Parse(page_value("PaperWidth")) / 75, h = int.Parse(page_value("PaperHeight")) / 75;
            if (page_value("Landscape") == "1")
            {
                int x = w;
                w = h;
                h = x;
            }
            try
            {
                using (var bmp = new Bitmap(w, h))
                using (var g = Graphics.FromImage(bmp))
                using (var fs = new FileStream(fname, FileMode.Create))
                {
                    draw_fields(g, w, h);
                    bmp.Save(fs, ImageFormat.Png);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>흰 바탕에 필드 글자들을 차례로 쓴다 (그림 저장과 화면).</summary>
        void draw_fields(Graphics g, int w, int h)
        {
            g.Clear(Color.White);
            float y = 40;
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
                foreach (XmlElement e in doc.SelectNodes("//FIELD[@Name!=''] | //CELL[@Name!='']"))
                {
                    if (e.InnerText == "" || y >= h) continue;
                    g.DrawString(e.InnerText, font, Brushes.Black, new RectangleF(40, y, w - 80, h - y));
                    y += g.MeasureString(e.InnerText, font, w - 80).Height + 4;
                }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            draw_fields(e.Graphics, Width, Height);
        }

        public int PageCount { get { return 1; } }   // 쪽 나눔을 하지 않으므로 늘 한 쪽
        public int Version { get { return 134217730; } }   // 2010 의 번호
        public bool RegisterModule(string moduleType, object moduleData) { return true; }
        public bool MovePos(object moveId = null, object para = null, object pos = null) { return true; }
        public bool InsertBackgroundPicture(string borderType, string path) { return true; }
        /// <summary>다른 문서의 내용(PAGEDEF 밖)을 끼워넣을 자리에 넣는다.</summary>
        public bool Insert(string path)
        {
            var d = load_doc(path);
            if (d == null)
            {
                return false;
            }
            foreach (XmlNode n in d.DocumentElement.ChildNodes)
            {
                if (n.Name != "PAGEDEF") insert_at_pos(doc.ImportNode(n, true));
            }
            return true;
        }
        /// <summary>문서의 책갈피들을 잇는 목록의 머리.</summary>
        public object HeadCtrl
        {
            get
            {
                HwpCtrlCode head = null, last = null;
                foreach (XmlElement b in doc.SelectNodes("//BOOKMARK"))
                {
                    var c = new HwpCtrlCode { ctrl = this, el = b };
                    if (last == null) head = c;
                    else last.next = c;
                    last = c;
                }
                return head;
            }
        }
        public bool DeleteCtrl(DHwpCtrlCode ctrl)
        {
            var el = ((HwpCtrlCode)ctrl).el;
            if (el.ParentNode == null)
            {
                return false;
            }
            if (pos_after == el) pos_after = el.PreviousSibling;
            el.ParentNode.RemoveChild(el);
            return true;
        }
        internal HwpSet pos_set(XmlNode parent, XmlNode after)
        {
            var s = new HwpSet { parent = parent, after = after };
            int para = 0;
            for (XmlNode n = after; n != null; n = n.PreviousSibling) para++;
            s.SetItem("List", 0);
            s.SetItem("Para", parent == null ? doc.DocumentElement.ChildNodes.Count : para);
            s.SetItem("Pos", 0);
            return s;
        }
        public object GetPosBySet() { return pos_set(pos_parent, pos_after); }
        public bool SetPosBySet(DHwpParameterSet pos)
        {
            var s = (HwpSet)pos;
            cur = null;
            pos_parent = s.parent;
            pos_after = s.after;
            return true;
        }
        /// <summary>현재 셀의 열 주소 (셀이 아니면 0). 호출하는 곳은 TableRightCell 로 0 이 다시 나올 때까지 한 행의 셀을 센다.</summary>
        public int GetTableCellAddr(int type) { return cur != null && cur.Name == "CELL" ? num(cur, "ColAddr") : 0; }
        /// <summary>현재 필드의 글자 모양. Height 만 CharHeight 로 문서에 남는다.</summary>
        public object CharShape
        {
            get
            {
                var s = new HwpSet();
                get_default("CharShape", s);
                return s;
            }
            set
            {
                var s = (HwpSet)value;
                if (cur != null && s.ItemExist("Height")) cur.SetAttribute("CharHeight", str(s, "Height"));
            }
        }
        public object ParaShape { get { return para_shape; } }
        public object CellShape { get; set; } = new HwpSet();
        public bool SetToolBar(int toolbarId, object list) { return true; }
        public void ShowToolBar(int show) { }
    }
}
