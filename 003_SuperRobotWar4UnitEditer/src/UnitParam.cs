/*
 * Edits one byte of MainWindow's unit data: a number 0x00–0x3F picks the byte at UnitDataAddr plus
 * that number, and its value is 0x00–0xFF. Load and each change of the number read it; OK writes
 * it and re-runs DeCodeMaping without closing.
 */
using System;
using System.Windows.Forms;

namespace SuperRobotWar4_UnitEditer
{
    public partial class UnitParam : Form
    {
        /// <summary>
        /// Must be assigned before Show, since Load reads through it.
        /// </summary>
        public MainWindow MainWin;

        public UnitParam()
        {
            InitializeComponent();
        }

        private void ParamChangeBtn_Click(object sender, EventArgs e)
        {
            //能力値の書き込み
            MainWin.byt[MainWin.UnitDataAddr + (int)ParamNumber.Value] = (byte)ParamValue.Value;
            //マッピング出力
            MainWin.DeCodeMaping();
        }

        private void UnitParam_Load(object sender, EventArgs e)
        {
            DataInput();
        }

        private void ParamNumber_ValueChanged(object sender, EventArgs e)
        {
            DataInput();
        }

        private void DataInput()
        {
            ParamValue.Value = MainWin.byt[MainWin.UnitDataAddr + (int)ParamNumber.Value];
        }
    }
}
