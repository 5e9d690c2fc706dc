using System.Windows.Controls;
using Ixritra.Client.DataProviders;
using Ixritra.Client.Global;
using Ixritra.Client.Global.Controls;
using Ixritra.Client.Global.Enumerations;
using Ixritra.Client.Global.Extensions;
using Ixritra.Client.Global.Interfaces;
using Ixritra.Client.Global.Models;
using Ixritra.Shared.NetStandard.Enumerations;
using Microsoft.Win32;
using NLog;

namespace Ixritra.Client.ZaWormWithHelicalGear.CalculateHelicalBevelGearByZaWorm
{
	public partial class CalculateHelicalBevelGearByZaWormPane
	{
		/// <summary>
		/// Only builds the visual tree from XAML; this class holds no state or commands of its own.
		/// </summary>
		public CalculateHelicalBevelGearByZaWormPane()
		{
			InitializeComponent();
		}
	}
}
