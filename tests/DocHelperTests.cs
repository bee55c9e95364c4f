/*
 * Runs Form1's document helpers against controls and files made by the tests, the way other
 * windows call them: page margins and paper size, fitting a table's width or height, filling table
 * rows from a list, working on template copies, setting a common font height, pasting the
 * clipboard, and sharing a total by ratio. Each test writes its input as a small HWPDOC text, runs
 * one helper against its own AxHwpCtrl, and then reads the result either through a control or by
 * parsing the saved file as XML with cells. The TABLE constant has three rows of two cells, each
 * 20000 wide and 1000 high, which the scaling tests start from.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AxHWPCONTROLLib;
using dravalio.schoolmaster.hmake_week;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 다른 창이 Form1(1) 과 자기 컨트롤로 부르는 문서 도우미들
    /// </summary>
    public class DocHelperTests
    {
        // 0행 셀 너비 합 40000, 0열 셀 높이 합 3000 인 표
        const string TABLE = "<TABLE>" +
            "<CELL Name='0_0' RowAddr='0' ColAddr='0' RowSpan='1' Width='20000' Height='1000'/><CELL RowAddr='0' ColAddr='1' RowSpan='1' Width='20000' Height='1000'/>" +
            "<CELL RowAddr='1' ColAddr='0' RowSpan='1' Width='20000' Height='1000'/><CELL RowAddr='1' ColAddr='1' RowSpan='1' Width='20000' Height='1000'/>" +
            "<CELL RowAddr='2' ColAddr='0' RowSpan='1' Width='20000' Height='1000'/><CELL RowAddr='2' ColAddr='1' RowSpan='1' Width='20000' Height='1000'/></TABLE>";

        static AxHwpCtrl open(string file, string body = null)
        {
            // With no body, the existing file is opened as it is, so a test can read back what a
            // helper saved.
            if (body != null) File.WriteAllText(file, "<HWPDOC>" + body + "</HWPDOC>");
            var ax = new AxHwpCtrl();
            Assert.True(ax.Open(file));
            return ax;
        }

        static int[] cells(string file, string attr)
        {
            var d = new XmlDocument();
            d.Load(file);
            // Only column-0 cells are read, one value per row in document order, so TABLE yields
            // three numbers.
            return d.SelectNodes("//CELL[@ColAddr='0']").Cast<XmlElement>().Select(e => int.Parse(e.GetAttribute(attr))).ToArray();
        }

        [Fact]
        public void page_margins_set_in_mm_on_another_control_are_read_back()
        {
            TestEnv.make_workdir();
            var fm = new Form1(1);
            var ax = open("a.hwp", "");
            // Traced by the expected values: entries one, two, four and seven are millimetres
            // turned into units of about 283.46 per mm (20 → 5669, 15 → 4252, 10 → 2835, 5 →
            // 1417); the empty entries come back as 5668, 4252, 4252, 59528 and 84188; and the
            // eighth and last entries pass through as 1 and 2.
            Assert.True(fm.set_page_blank(ax, "20", "15", "", "10", "", "", "5", "1", "", "", "2"));
            // Saved, so that the second open reads the values from disk and not from the live
            // control.
            ax.Save(false);
            Assert.Equal(new[] { "5669", "4252", "5668", "2835", "4252", "4252", "1417", "1", "59528", "84188", "2" },
                fm.get_page_blank_info(open("a.hwp")).ToArray());
        }

        [Theory]
        [InlineData(paper_size.A3, "84188", "119052")]
        [InlineData(paper_size.B5, "51592", "72852")]
        public void paper_size_set_to_a_file_is_copied_to_another_document(paper_size size, string width, string height)
        {
            TestEnv.make_workdir();
            File.WriteAllText("a.hwp", "<HWPDOC/>");
            // With its last flag false, no width fit is asked for; only the paper size reaches
            // a.hwp.
            Assert.True(new Form1().set_page_blank_tofile("a.hwp", 10, 10, 10, 10, 5, 5, 0, 1, size, 0, false));
            var ax = open("b.hwp", "");
            Assert.True(new Form1(1).set_page_blank_from_file(ax, "a.hwp"));
            var info = new Form1(1).get_page_blank_info(ax);
            // Entry seven is the passed-through 1, entries eight and nine are the paper's width
            // and height.
            Assert.Equal(new[] { "1", width, height }, new[] { info[7], info[8], info[9] });
        }

        [Fact]
        public void page_settings_with_the_width_fit_report_failure_when_the_fit_fails()
        {
            // 표가 없는 문서는 너비를 맞출 수 없다
            TestEnv.make_workdir();
            File.WriteAllText("a.hwp", "<HWPDOC/>");
            File.WriteAllText("g.hwp", "<HWPDOC/>");
            // Both calls pass true as the last argument, which asks for the width fit; neither
            // file has a table, so both report failure.
            Assert.False(new Form1().set_page_blank_tofile("a.hwp", 10, 10, 10, 10, 5, 5, 0, 1, paper_size.A3, 0, true));
            Assert.False(new Form1().set_page_blank_from_file("g.hwp", "a.hwp", true));
        }

        // A4 의 쓸 수 있는 너비 59528 - 8504 - 8504, 표 바깥 여백 283 + 283. 가로는 용지 높이 84188 로, 제본은 GutterType 2 가 아니면 뺀다.
        [Theory]
        [InlineData("0", "0", "0", 20977)]
        [InlineData("1", "0", "0", 33307)]
        [InlineData("0", "1000", "0", 20477)]
        [InlineData("0", "1000", "2", 20977)]
        public void table_width_is_scaled_to_the_page_width(string landscape, string gutter, string guttertype, int cellwidth)
        {
            TestEnv.make_workdir();
            // PAGEDEF carries the page's orientation and gutter in front of TABLE; its margins are
            // not given.
            File.WriteAllText("t.hwp", "<HWPDOC><PAGEDEF Landscape='" + landscape + "' GutterLen='" + gutter + "' GutterType='" + guttertype + "'/>" + TABLE + "</HWPDOC>");
            var ax = new AxHwpCtrl();
            // Reads t.hwp and writes the scaled table to s.hwp, which cells then parses.
            Assert.True(new Form1(1).set_tablewidth_to_pagewidth_allcell_usingxml(false, "t.hwp", "s.hwp", false, ax));
            // Worked: portrait 59528 - 8504 - 8504 - 566 = 41954, split over two equal columns =
            // 20977; landscape 84188 - 17008 - 566 = 66614, giving 33307; a gutter of 1000 gives
            // 40954, giving 20477; GutterType 2 keeps 20977.
            Assert.Equal(new[] { cellwidth, cellwidth, cellwidth }, cells("s.hwp", "Width"));
        }

        [Fact]
        public void table_height_is_scaled_to_the_given_height_and_the_rounding_goes_to_the_first_row()
        {
            TestEnv.make_workdir();
            File.WriteAllText("t.hwp", "<HWPDOC>" + TABLE + "</HWPDOC>");
            // A non-empty string is returned on success.
            string temp = new Form1(1).set_tableheight_allcell_usingxml(4001, 566, "t.hwp", "s.hwp", "", false, false, new AxHwpCtrl());
            Assert.NotEqual("", temp);
            // Three rows of 1000 share 4001; at 1334 each the total would be 4002, so the first
            // row takes the rounding at 1333 and the sum stays 4001.
            Assert.Equal(new[] { 1333, 1334, 1334 }, cells("s.hwp", "Height"));
        }

        [Fact]
        public void table_rows_are_filled_from_the_lists_by_the_directive_fields()
        {
            TestEnv.make_workdir();
            Directory.CreateDirectory("bin2");
            // The directive field in the template decides which list column goes to which table
            // column; the test checks only the result.
            File.WriteAllText(Path.Combine("hdb", "list"), "<HWPDOC><FIELD Name='##00'>{학년} 명단</FIELD>" +
                "<FIELD Name='#$4반^이름&amp;#$51&amp;#$6반&amp;#$7반^3&amp;#$812합'/><TABLE>" +
                "<CELL RowAddr='0' ColAddr='0'>반</CELL><CELL RowAddr='0' ColAddr='1'>이름</CELL><CELL RowAddr='0' ColAddr='2'>비고</CELL>" +
                "<CELL Name='0_0' RowAddr='1' ColAddr='0'/><CELL RowAddr='1' ColAddr='1'/><CELL RowAddr='1' ColAddr='2'>x</CELL>" +
                "<CELL RowAddr='2' ColAddr='0'/><CELL RowAddr='2' ColAddr='1'/><CELL RowAddr='2' ColAddr='2'>x</CELL>" +
                "<CELL Name='합' RowAddr='3' ColAddr='0'>0</CELL></TABLE></HWPDOC>");
            // The first entry is the header and each later entry is one record, with values split
            // by the same separator character; the 점수 column ends up nowhere in the table.
            var db = new List<string> { "이름も반も점수", "가も1も90", "나も1も80", "다も2も70" };
            // {학년} in the template's text is replaced by 3학년, and the output is written to
            // out.hwp.
            Assert.True(new Form1(1).make_line_set_field_load_db3(db, "list", "", new List<string> { "{학년}" }, new List<string> { "3학년" },
                true, 1, "", "", "", "out.hwp", false, false, "", false, "명단", null, null, 0, new AxHwpCtrl()));
            var ax = open("out.hwp");
            Assert.Equal("3학년 명단", ax.GetFieldText("##00"));
            // 레코드마다 한 줄, 차례대로. 왼쪽 위 셀(0_0)은 명단으로 이름이 바뀐다
            Assert.Equal(new[] { "반|이름|비고", "1|가|", "1|나|", "2|다|", "" }, TestEnv.rows("out.hwp", 0));
            Assert.Equal(new[] { "1", "가", "나", "다", "", "", "" },
                new[] { "명단", "1_0", "1_1", "1_2", "2_0", "2_1", "합" }.Select(ax.GetFieldText));
            Assert.False(ax.FieldExist("0_0"));
            Assert.False(ax.FieldExist("0_1"));
            // A bookmark named 명단 is written into the output file.
            Assert.Contains("<BOOKMARK Name=\"명단\"", File.ReadAllText("out.hwp"));
        }

        [Fact]
        public void template_copy_gets_text_replaced_file_inserted_at_its_bookmark_and_bookmarks_deleted()
        {
            TestEnv.make_workdir();
            Directory.CreateDirectory("bin2");
            // The letter template carries the two #ba bookmarks, each followed by a field, and a
            // last bookmark named 끝.
            File.WriteAllText(Path.Combine("hdb", "letter"), "<HWPDOC><FIELD Name='t'>{이름} 님</FIELD><BOOKMARK Name='#bapart'/><FIELD Name='e'/><BOOKMARK Name='#banote'/><BOOKMARK Name='끝'/></HWPDOC>");
            Directory.CreateDirectory("book");
            File.WriteAllText(Path.Combine("book", "part"), "<HWPDOC><FIELD Name='p'>붙임</FIELD></HWPDOC>");
            File.WriteAllText(Path.Combine("book", "note"), "<HWPDOC><FIELD Name='n'>알림</FIELD></HWPDOC>");
            var fm = new Form1(1);
            var ax = new AxHwpCtrl();
            // Each call makes the next numbered copy in bin2, letter0 then letter1, and leaves the
            // latest copy open in ax.
            Assert.Equal("bin2\\letter0", fm.open_hfilecopy("letter", ax));
            Assert.Equal("bin2\\letter1", fm.open_hfilecopy("letter", ax));
            Assert.True(fm.replaceall_string(new List<string> { "{이름}" }, new List<string> { "홍길동" }, ax));
            // Traced by the field order below: book\part goes in at #bapart and book\note at
            // #banote.
            Assert.True(fm.insert_file_to_bookmark("book", ax));
            // After this call no BOOKMARK is left in the saved file, the #ba ones included.
            Assert.True(fm.delete_bookmark("끝", true, ax));
            ax.Save(false);
            var saved = open(Path.Combine("bin2", "letter1"));
            // The field order t, p, e, n shows each inserted file sitting at its own bookmark.
            Assert.Equal("t\u0002p\u0002e\u0002n", saved.GetFieldList());
            Assert.Equal("홍길동 님\u0002붙임\u0002알림", saved.GetFieldText("t\u0002p\u0002n"));
            Assert.DoesNotContain("BOOKMARK", File.ReadAllText(Path.Combine("bin2", "letter1")));
        }

        [Fact]
        public void common_font_height_goes_to_every_field_of_every_copied_file()
        {
            TestEnv.make_workdir();
            File.WriteAllText("a.hwp", "<HWPDOC><FIELD Name='x'>가</FIELD>" + TABLE + "</HWPDOC>");
            File.Copy("a.hwp", "b.hwp");
            var fm = new Form1(1);
            var ax = new AxHwpCtrl();
            // Each source file is copied into out with 0 appended to its name; the two paths are
            // returned in call order.
            var files = new List<string> { fm.open_filecopy("a.hwp", "out", ax), fm.open_filecopy("b.hwp", "out", ax) };
            Assert.Equal(new[] { "out\\a.hwp0", "out\\b.hwp0" }, files);
            Assert.True(fm.set_font_gongtong(files, "굴림", "1200", 0, -1, "2", ax));
            foreach (string f in files)
                Assert.Equal(2, File.ReadAllText(f).Split(new[] { "CharHeight=\"1200\"" }, 0).Length - 1);
        }

        [Fact]
        public void clipboard_is_pasted_into_a_table_fitted_to_the_margins_of_another_file()
        {
            TestEnv.make_workdir();
            // The margins are 2835 on each side; the other page values are not given.
            File.WriteAllText("g.hwp", "<HWPDOC><PAGEDEF LeftMargin='2835' RightMargin='2835'/></HWPDOC>");
            var ax = open("t.hwp", "<FIELD Name='#$50'/>" + TABLE);
            Clipboard.SetText("붙인 자료");
            var f = new Form1();
            Assert.True(f.paste_clipboard_adjustwidth("s.hwp", "t.hwp", "g.hwp", ax));
            // 59528 - 2835 - 2835 - 566 = 53292, split over two columns = 26646.
            Assert.Equal(new[] { 26646, 26646, 26646 }, cells("s.hwp", "Width"));
            Assert.Equal("붙인 자료", ax.GetFieldText("0_0"));
            // The form is never shown, so it is disposed here.
            f.Dispose();
        }

        [Theory]
        [InlineData(new[] { 1, 1, 1 }, 100, new int[0])]
        [InlineData(new[] { 3, 5, 7, 11 }, 1000, new int[0])]
        [InlineData(new[] { 1, 1, 1, 5 }, 15, new[] { 3 })]
        public void conv_biyul_shares_sum_to_the_total(int[] values, int total, int[] noadj)
        {
            // For { 1, 1, 1, 5 } and a total of 15, index 3 keeps its 5 and the other three share
            // the remaining 10; for every case the shares add up to the total exactly.
            var l = new Form1(1).conv_biyul(values.ToList(), total, noadj.ToList());
            Assert.Equal(total, l.Sum());
            Assert.Equal(values.Length, l.Count);
            foreach (int i in noadj) Assert.Equal(values[i], l[i]);
        }
    }
}
