using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using MitaBex.MV;
using MitaBex.App;
using MitaBex.Controls;
using MitaBex.Math;

namespace MitaBex.App
{
	public partial class FormSealerDetectionSetting
	{
	}
}
