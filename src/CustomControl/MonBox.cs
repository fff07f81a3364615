/*
 * Builds the monitor box's child controls and starts it with a default channel object until
 * CurMonCh replaces it.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CustomControl
{
    public partial class MonBox : UserControl
    {
        private TorsaRo.MonCh _monCh = new TorsaRo.MonCh();//シミュレータの動作に必要なデータ

        public MonBox()
        {
            InitializeComponent();
        }
    }
}
