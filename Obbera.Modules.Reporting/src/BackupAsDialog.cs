/*
 * Builds a fixed-size dialog that lists the report's saved template names and returns a chosen
 * name through TemplateName once the dialog closes with OK. Picking exactly one list entry copies
 * its text into the text box, and OK is enabled only while that box is non-empty. Pressing Delete
 * in the list asks a confirmation question, deletes each selected template through the report,
 * then refills the list from report.SavedTemplates(). The dialog saves nothing itself; the caller
 * acts on the result and the name.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Report.Controls;

namespace Obbera.Modules.Reporting
{
	/// <summary>
	/// Dialog for saving a report template under a new or existing name.
	/// </summary>
	public class BackupAsDialog : Form
	{

		#region Private Components
		ResourceManager		m_rm;
		Obbera.DB.Report	m_report;

		Panel				m_panel;
		ListView			m_listAvailable;
		TextBox				m_textNew;
		TButtonX			m_buttonOK;
		TButtonX			m_buttonCancel;
		#endregion

		public BackupAsDialog(Obbera.DB.Report report)
		{
			SuspendLayout();
 
			m_report = report;
			// One resource manager supplies the icon, the localized texts, the list bitmap, both
			// buttons and the confirmation question.
			m_rm = new System.Resources.ResourceManager("Obbera.Modules.Reporting." + "Obbera.Modules.Reporting", GetType().Assembly);

			Icon = (System.Drawing.Icon) m_rm.GetObject("ObberaIcon");

			FormBorderStyle	= FormBorderStyle.FixedDialog;
			MaximizeBox		= false;
			MinimizeBox		= false;
			ShowInTaskbar	= false;
			
			Location		= new Point(0,0);
			StartPosition	= FormStartPosition.CenterParent;
			Text			= Localize.GetText(m_rm,"Header.BackupAs.Text");

			BackColor		= Color.WhiteSmoke;
			// Panel
			m_panel		= new Panel();
			m_panel.Dock		= DockStyle.Fill;
			m_panel.BackColor	= Color.Transparent;
			Controls.Add(m_panel);
    		
			FieldList list = report.SavedTemplates();

			TLabel availableLabel = new TLabel();
      		availableLabel.Left=10;
      		availableLabel.Top=10;
      		availableLabel.Text=Localize.GetText(m_rm,"Label.AvailableReports.Text");
			m_panel.Controls.Add(availableLabel);

			ImageList images	= new ImageList();
			Bitmap bmpSmall		= (Bitmap) m_rm.GetObject("SmallReport.Bitmap");
			// The bitmap's top-left pixel color is treated as its background and made transparent.
			bmpSmall.MakeTransparent(bmpSmall.GetPixel(0,0));
 			images.Images.Add((Image) bmpSmall);

			m_listAvailable		= new ListView();
			m_listAvailable.Left		= 10;
			m_listAvailable.Top			= availableLabel.Bottom+15;
			m_listAvailable.Width	= 300;
			m_listAvailable.Height			= 200;
			m_listAvailable.View			= View.List;
			m_listAvailable.Sorting			= SortOrder.Ascending;
			m_listAvailable.SmallImageList	= images;
			m_listAvailable.KeyDown			+= new KeyEventHandler(OnKeyDown);
			
			m_panel.Controls.Add(m_listAvailable);

			ListViewItem item;

			for (int i=0;i<list.Count;i++)
      		{
        		item = new ListViewItem();
				item.Text = list.GetField(i);
       			// Index 0 is the single bitmap added to the image list above.
       			item.ImageIndex = 0;
				m_listAvailable.Items.Add(item);
			}

			TLabel newLabel = new TLabel();
      		newLabel.Left		= 10;
			newLabel.Top		= m_listAvailable.Bottom+15;
      		newLabel.Text		= Localize.GetText(m_rm,"Label.BackupName.Text");
			m_panel.Controls.Add(newLabel);

			m_textNew		= new TTextBox();
			m_textNew.Left	= m_listAvailable.Left;		  
			m_textNew.Top	= newLabel.Bottom+15;	
			m_textNew.Width = m_listAvailable.Width;
			m_panel.Controls.Add(m_textNew);

    		m_buttonOK		= new TButtonX(m_rm,"OK");
    		// OK starts disabled because the text box starts empty; OnTextChanged re-enables it.
    		m_buttonOK.Enabled		= false;
    		m_buttonOK.Location	= new Point(10,m_textNew.Bottom+15);
    		m_buttonOK.Click		+= new EventHandler(OnButtonOK);
    		m_panel.Controls.Add(m_buttonOK);

    		m_buttonCancel		= new TButtonX(m_rm,"Cancel");
    		m_buttonCancel.Location	= new Point(m_buttonOK.Right+15,m_buttonOK.Top);
    		m_buttonCancel.Click		+= new EventHandler(OnButtonCancel);
    		m_panel.Controls.Add(m_buttonCancel);

			// The list is widened so its right edge lines up with the Cancel button, and the text
			// box follows that width.
			m_listAvailable.Width = m_buttonCancel.Right-m_listAvailable.Left;
			m_textNew.Width		= m_listAvailable.Width;

			// The margins grow with the scale factor: at 1.5 the form gets 30 pixels to the right
			// of the list and 60 below the OK button.
			Width			= m_listAvailable.Right+(int) (20*ColorScheme.Instance.ScaleFactor);
			Height			= m_buttonOK.Bottom+(int) (40*ColorScheme.Instance.ScaleFactor);

			AcceptButton = m_buttonOK;
			CancelButton = m_buttonCancel;

			m_textNew.TextChanged			+= new EventHandler(OnTextChanged);
			m_listAvailable.SelectedIndexChanged	+= new EventHandler(OnSelectionChanged);

			ResumeLayout();

		}

		public string TemplateName
		{
			get {return m_textNew.Text;}
		}
		private void OnButtonOK(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
		private void OnButtonCancel				(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		private void OnTextChanged(object sender, EventArgs e)
		{
			m_buttonOK.Enabled = m_textNew.Text.Length>0;			
		}
		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// With several entries selected the text box keeps whatever it held.
			if (m_listAvailable.SelectedItems.Count==1)
			{
				m_textNew.Text = m_listAvailable.SelectedItems[0].Text;
			}
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode==Keys.Delete)
			{
				// The question is only asked when at least one entry is selected.
				if ((m_listAvailable.SelectedItems.Count>0) && Error.showQuestion(m_rm,14010))
				{
					Obbera.DB.Report report = m_report;
					for (int i=0;i<m_listAvailable.SelectedItems.Count;i++)
					{
						// The list is not changed inside this loop, so SelectedItems keeps its
						// count and indexes until every selected template is deleted.
						report.DeleteSavedTemplate(m_listAvailable.SelectedItems[i].Text);
					}

					FieldList list = report.SavedTemplates();
					// The list is rebuilt from what the report returns after deletion, not by
					// removing the selected rows.
					m_listAvailable.Items.Clear();

					for (int i=0;i<list.Count;i++)
					{
						ListViewItem item = new ListViewItem();
						item.Text = list.GetField(i);
						item.ImageIndex = 0;
						m_listAvailable.Items.Add(item);
					}
				}

				// The Delete key counts as handled even when nothing was selected or the user
				// declined.
				e.Handled=true;
			}
		}
	}
}
