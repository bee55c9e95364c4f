using System;
using System.IO;
using System.Linq;
using AxHWPCONTROLLib;
using Xunit;
namespace Tests {
public class Tmp {
  [Theory, InlineData(0), InlineData(1), InlineData(2), InlineData(3), InlineData(4)]
  public void dump(int jj) {
    typeof(Layout234Tests).GetMethod("make_week_db", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Static).Invoke(null,null);
    var f = TestEnv.show_form(jj, "db/", "1", "1");
    f.Week_savefilename = "out" + jj;
    f.do_print();
    f.Close();
    var ax = new AxHwpCtrl();
    Assert.True(ax.Open("out" + jj));
    var names = ax.GetFieldList().Split('\x02');
    var lines = names.Select((n,i)=> n + " = " + ax.GetFieldText(n + "{{" + names.Take(i).Count(x=>x==n) + "}}").Replace("\r\n","/"));
    File.WriteAllLines("/tmp/dump" + jj + ".txt", lines);
    File.Copy("out"+jj, "/tmp/out"+jj+".xml", true);
  }
}}
