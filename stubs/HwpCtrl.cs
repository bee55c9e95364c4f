// Stand-in for the word-processor ActiveX control (AxHWPCONTROLLib / HWPCONTROLLib).
// Not a word processor: it lets the project's code run. See README.
using System;
using System.ComponentModel;
using System.Windows.Forms;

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

    public class AxHwpCtrl : Control, ISupportInitialize
    {
        public object OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public bool Open(string path) { throw new NotImplementedException("issue #2"); }
        public bool SaveAs(string path, string format = "", object arg = null) { throw new NotImplementedException("issue #2"); }
        public bool Save(bool saveIfDirty = true) { throw new NotImplementedException("issue #2"); }
        public void Clear(object option) { throw new NotImplementedException("issue #2"); }
        public bool Run(string actionId) { throw new NotImplementedException("issue #2"); }
        public bool MoveToField(string field, bool text = true, bool start = true, bool select = false) { throw new NotImplementedException("issue #2"); }
        public void PutFieldText(string fields, string text) { throw new NotImplementedException("issue #2"); }
        public string GetFieldText(string fields) { throw new NotImplementedException("issue #2"); }
        public string GetFieldList(int number = 0, int option = 0) { throw new NotImplementedException("issue #2"); }
        public string GetCurFieldName(uint option = 0) { throw new NotImplementedException("issue #2"); }
        public bool SetCurFieldName(string field, uint option = 0, string direction = "", uint memo = 0) { throw new NotImplementedException("issue #2"); }
        public bool FieldExist(string field) { throw new NotImplementedException("issue #2"); }
        public void RenameField(string oldname, string newname) { throw new NotImplementedException("issue #2"); }
        public object CreateAction(string actionId) { throw new NotImplementedException("issue #2"); }
        public object CreateSet(string setId) { throw new NotImplementedException("issue #2"); }
        public int PageCount { get { throw new NotImplementedException("issue #2"); } }
        public int Version { get { throw new NotImplementedException("issue #2"); } }
        public bool RegisterModule(string moduleType, object moduleData) { throw new NotImplementedException("issue #2"); }
        public bool MovePos(object moveId = null, object para = null, object pos = null) { throw new NotImplementedException("issue #2"); }
        public bool InsertBackgroundPicture(string borderType, string path) { throw new NotImplementedException("issue #2"); }
        public bool Insert(string path) { throw new NotImplementedException("issue #2"); }
        public object HeadCtrl { get { throw new NotImplementedException("issue #2"); } }
        public bool DeleteCtrl(DHwpCtrlCode ctrl) { throw new NotImplementedException("issue #2"); }
        public object GetPosBySet() { throw new NotImplementedException("issue #2"); }
        public bool SetPosBySet(DHwpParameterSet pos) { throw new NotImplementedException("issue #2"); }
        public int GetTableCellAddr(int type) { throw new NotImplementedException("issue #2"); }
        public object CharShape { get { throw new NotImplementedException("issue #2"); } set { throw new NotImplementedException("issue #2"); } }
        public object ParaShape { get { throw new NotImplementedException("issue #2"); } }
        public object CellShape { get { throw new NotImplementedException("issue #2"); } set { throw new NotImplementedException("issue #2"); } }
        public bool SetToolBar(int toolbarId, object list) { throw new NotImplementedException("issue #2"); }
        public void ShowToolBar(int show) { throw new NotImplementedException("issue #2"); }
    }
}
