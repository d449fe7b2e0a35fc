/*
 * Builds two in-memory tables for the window to bind to: a one-column table of status values, and
 * a view over a lookup table of status codes with descriptions and two Y/N columns. The
 * constructor creates both once, and each is published through MvvmLight's Set, which raises
 * PropertyChanged when the value changes.
 */
using System.Data;
using GalaSoft.MvvmLight;

namespace MultiColumnXamComboBox
{
    internal class MainViewModel : ViewModelBase
    {
        private DataView _vgStatusCodes;
        private DataTable _baseTable;

        public DataTable BaseTable
        {
            get { return _baseTable; }
            set { Set(() => BaseTable, ref _baseTable, value); }
        }

        public DataView ValveGroupStatusCodes
        {
            get { return _vgStatusCodes; }
            set
            {
                Set(() => ValveGroupStatusCodes, ref _vgStatusCodes, value);
            }
        }

        public MainViewModel()
        {
            BaseTable = CreateBaseTable();
            // AsDataView wraps the lookup table in a DataView, so bindings see the table's rows
            // through the view.
            ValveGroupStatusCodes = CreateStatusCodeTable().AsDataView();
        }

        private DataTable CreateStatusCodeTable()
        {
            var table = new DataTable();
            table.Columns.Add("StatusCodeID", typeof(int));
            table.Columns.Add("StatusCode", typeof(string));
            table.Columns.Add("Description", typeof(string));
            table.Columns.Add("Event", typeof(string));
            table.Columns.Add("Outg", typeof(string));

            // Every row shares StatusCodeID 1, so only the StatusCode letters tell the rows apart.
            table.Rows.Add(1, "F", "des 1", "Y", "Y");
            table.Rows.Add(1, "X", "des 2", "N", "Y");
            table.Rows.Add(1, "U", "des 3", "Y", "N");
            table.Rows.Add(1, "P", "des 3", "Y", "N");

            return table;
        }

        private DataTable CreateBaseTable()
        {
            var table = new DataTable();
            table.Columns.Add("Status", typeof (string));
            // These values match the lookup's StatusCode letters, and "X" appears twice, so
            // repeated statuses are allowed.
            table.Rows.Add("F");
            table.Rows.Add("X");
            table.Rows.Add("X");
            table.Rows.Add("U");
            table.Rows.Add("P");
            return table;
        }
    }
}
