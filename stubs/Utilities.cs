using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Base;
using DF;
using DF.Trigno;
using UIHelpers;
using UIHelpersWpf;
using CommandManagement;
using EW4App;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabs;
using System.ComponentModel;
using System.Linq;

namespace Utilities
{
}
