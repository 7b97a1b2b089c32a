using System;
using System.Reflection;
using System.Windows.Forms;

namespace EasyTimePlanner
{
    /// <summary>
    /// About dialog: product name, version, copyright and company, all read from the attributes
    /// of this assembly.
    /// </summary>
    public partial class AboutBox : Form
    {
        public AboutBox()
        {
            InitializeComponent();
            Assembly assembly = typeof(AboutBox).Assembly;
            string product = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product;
            Text = string.Format(Local.AboutTitleFormat, product);
            lblProductName.Text = product;
            // The assembly version, e.g. 1.3.0.0; the informational version may carry a
            // source revision suffix.
            lblVersion.Text = string.Format(Local.AboutVersionFormat, assembly.GetName().Version);
            lblCopyright.Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright;
            lblCompany.Text = assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
        }
    }
}
