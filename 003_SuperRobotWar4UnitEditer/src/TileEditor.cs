/*
 * Edits the four-byte tile entries of a unit's mapping inside the byte image MainWin.byt, and adds
 * or removes entries. The table at MainWin.TileAddr starts with a count byte followed by entries
 * of bank, mode flag, Y and X. DataInput loads the selected entry into the controls and
 * TileChangeBtn_Click writes them back. Adding or removing shifts the bytes up to a fixed end
 * address by four, then adjusts the 16-bit mapping pointers of units 1 to 241 that lie past this
 * table, and MainWin.DeCodeMaping redraws. MainWin must be assigned before the form loads, since
 * every handler dereferences it.
 */
using System;
using System.Windows.Forms;

namespace SuperRobotWar4_UnitEditer
{
    public partial class TileEditor : Form
    {
        public MainWindow MainWin;
        /// <summary>
        /// Highest selectable tile index; it starts as BankNum - 1 and moves by one with each add
        /// or remove.
        /// </summary>
        public int MaxTile;
        public int SelectTile;

        public TileEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry address is TileAddr + 1 + SelectTile * 4, holding bank, mode, Y, X in that order.
        /// Positions are stored plus one, so X = -5 is written as (byte)-4 = 0xFC, and DataInput
        /// subtracts the one again.
        /// </summary>
        private void TileChangeBtn_Click(object sender, EventArgs e)
        {
            //タイルの値変更
            MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4 + 3] = (byte)(1 + (sbyte)TilePosX.Value);
            MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4 + 2] = (byte)(1 + (sbyte)TilePosY.Value);
            MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4    ] = (byte)TileBankNum.Value;
            // Checked writes 0x10 to the mode byte and unchecked writes 0x00; on reading, any byte
            // other than 0x10 shows as unchecked.
            if (TileMode.Checked)
                MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4 + 1] = 0x10;
            else
                MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4 + 1] = 0x00;
            //マッピング出力
            MainWin.DeCodeMaping();
        }

        private void TileEditor_Load(object sender, EventArgs e)
        {
            // Limit for TileNumber, set before the first read so the clamp in
            // TileNumber_ValueChanged has a value.
            MaxTile = MainWin.BankNum - 1;
            SelectTile = (int)TileNumber.Value;
            DataInput();
        }

        private void TileNumber_ValueChanged(object sender, EventArgs e)
        {
            // Setting Value here raises this handler again with the clamped number, which then
            // loads that entry.
            if ((int)TileNumber.Value > MaxTile)
                TileNumber.Value = MaxTile;
            SelectTile = (int)TileNumber.Value;
            DataInput();
        }

        private void DataInput()
        {
            // Reverses the write: (sbyte)0xFC is -4, minus one gives -5.
            TilePosX.Value = -1 + (sbyte)MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4 + 3];
            TilePosY.Value = -1 + (sbyte)MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4 + 2];
            TileBankNum.Value = MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4];
            TileMode.Checked = MainWin.byt[MainWin.TileAddr + 1 + SelectTile * 4 + 1] == 0x10;
        }

        private void CloseTileEdit(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// Removes the first entry, TileAddr+1 to +4, whichever tile is selected, by copying each
        /// byte four places down until the byte at maxaddr has been moved.
        /// </summary>
        private void DisposeTile()
        {
            int maxunitnum = 242;
            int maxaddr = 0x67C07;
            // When FlagOfCheckHeader is 1 the end address lies 0x200 further in.
            if (MainWin.FlagOfCheckHeader == 1) maxaddr += 0x200;
            //マッピングのタイル数を減らす
            MainWin.byt[MainWin.TileAddr]--;
            MaxTile--;
            //ここからはタイルデータ削除と前方詰め
            //ここからループ
            for (int i = 0; ; i++)
            {
                //1個詰める
                MainWin.byt[MainWin.TileAddr + 1 + i] = MainWin.byt[MainWin.TileAddr + 5 + i];
                //終了判定
                if (MainWin.TileAddr + 5 + i == maxaddr)
                    break;
            }
            //後方を消しておく FF
            MainWin.byt[maxaddr] = 0xFF;
            // The four freed bytes at the end become 0xFF, which CanTileExtend reads as room for
            // one more entry.
            MainWin.byt[maxaddr - 1] = 0xFF;
            MainWin.byt[maxaddr - 2] = 0xFF;
            MainWin.byt[maxaddr - 3] = 0xFF;

            //ここからは後方ユニットのマッピングアドレスの再構築
            //ユニットアドレスだけを詰めていく
            for (int i = 1; i < maxunitnum; i++)
            {
                //マッピングアドレスを取得
                int maptemp = MainWin.byt[MainWin.TileOffSet + 2 * i] + 0x100 * MainWin.byt[MainWin.TileOffSet + 2 * i + 1];
                // Pointers are 16-bit little-endian, so they are compared with the low 16 bits of
                // TileAddr: TileAddr 0x5A123 gives 0xA123, and a pointer 0xA200 becomes 0xA1FC.
                // Pointers equal to or below it stay.
                if (maptemp > MainWin.TileAddr % 0x10000)
                {
                    maptemp -= 4;
                    MainWin.byt[MainWin.TileOffSet + 2 * i] =     (byte)(maptemp & 0x0000FF);
                    MainWin.byt[MainWin.TileOffSet + 2 * i + 1] = (byte)((maptemp & 0x00FF00) >> 8);
                }
            }

        }

        /// <summary>
        /// Inserts a zeroed entry at TileAddr+1 by copying bytes four places up from the end,
        /// stopping once the byte at TileAddr+1 has reached TileAddr+5; the last four bytes are
        /// overwritten.
        /// </summary>
        private void ExtendTile()
        {
            int maxunitnum = 242;
            int maxaddr = 0x67C07;
            if (MainWin.FlagOfCheckHeader == 1) maxaddr += 0x200;

            //マッピングのタイル数を増やす
            MainWin.byt[MainWin.TileAddr]++;
            MaxTile++;
            //ここからはタイルデータ増やしと後方詰め
            for (int i = 0; ; i++)
            {
                MainWin.byt[maxaddr - i] = MainWin.byt[maxaddr - i - 4];
                //終了判定
                if (MainWin.TileAddr + 1 == maxaddr - i - 4)
                    break;
            }
            //増えたタイルデータを作る
            MainWin.byt[MainWin.TileAddr + 1] = 0x00;
            // A new entry has bank 0, mode 0x00, and stored positions 0, which show as -1.
            MainWin.byt[MainWin.TileAddr + 2] = 0x00;
            MainWin.byt[MainWin.TileAddr + 3] = 0x00;
            MainWin.byt[MainWin.TileAddr + 4] = 0x00;


            //ユニットアドレスを再生成
            for (int i = 1; i < maxunitnum; i++)
            {
                //マッピングアドレスを取得
                int maptemp = MainWin.byt[MainWin.TileOffSet + 2 * i] + 0x100 * MainWin.byt[MainWin.TileOffSet + 2 * i + 1];
                // Same low-16-bit test as in DisposeTile, but later pointers move forward by four.
                if (maptemp > MainWin.TileAddr % 0x10000)
                {
                    maptemp += 4;
                    MainWin.byt[MainWin.TileOffSet + 2 * i] = (byte)(maptemp & 0x0000FF);
                    MainWin.byt[MainWin.TileOffSet + 2 * i + 1] = (byte)((maptemp & 0x00FF00) >> 8);
                }
            }
        }

        private bool CanTileExtend()
        {
            //タイル1個分(4バイト)の置き場所があるかどうか
            int maxaddr = 0x67C07;
            if (MainWin.FlagOfCheckHeader == 1) maxaddr += 0x200;
            // All four trailing bytes must be 0xFF; any other value means the end is in use.
            if (MainWin.byt[maxaddr] == 0xFF && MainWin.byt[maxaddr - 1] == 0xFF && MainWin.byt[maxaddr - 2] == 0xFF && MainWin.byt[maxaddr - 3] == 0xFF)
                return true;
            return false;
        }

        private void TileDisposeBtn_Click(object sender, EventArgs e)
        {
            // Only graphic IDs below 242 are edited; others get a message and nothing changes.
            if (MainWin.UnitGraphicID < 242)
            {
                // The count must stay at least one, so removal is refused when one entry is left.
                if (MainWin.byt[MainWin.TileAddr] > 1)
                {
                    DisposeTile();
                    MainWin.DeCodeMaping();
                    // The pieces have moved up by one, so the selection and the fields are read again.
                    TileNumber_ValueChanged(sender, e);
                }
                else
                {
                    MessageBox.Show("これ以上減らせません", "こうしょん", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            else
            {
                MessageBox.Show("このユニットには対応してません", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
        }

        private void TileExtendBtn_Click(object sender, EventArgs e)
        {
            if (MainWin.UnitGraphicID < 242)
            {
                // Without four 0xFF bytes at the end, a message is shown and nothing changes.
                if (CanTileExtend())
                {
                    ExtendTile();
                    MainWin.DeCodeMaping();
                    // The pieces have moved down by one, so the fields are read again.
                    TileNumber_ValueChanged(sender, e);
                }
                else
                {
                    MessageBox.Show("これ以上増やせません", "こうしょん", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            else
            {
                MessageBox.Show("このユニットには対応してません", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }
        }
    }
}
