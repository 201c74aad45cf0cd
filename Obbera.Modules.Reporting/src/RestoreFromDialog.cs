/*
 * Shows a modal WinForms dialog that lists the saved templates of a report table and returns the
 * one the user picks. The constructor builds the layout in code, fills the list from
 * SavedTemplates and preselects the first entry, which sets TemplateName and enables OK through
 * OnSelectionChanged. After the dialog closes with DialogResult.OK, the caller reads TemplateName,
 * which is empty when nothing is selected. Pressing Delete in the list removes every selected
 * saved template after a confirmation and reloads the list from the table.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;

using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Report.Controls;

#endregion

namespace Obbera.Modules.Reporting
{
	class RestoreFromDialog : Form
	{
        #region Fields

        private Obbera.DB.Report m_report;
		private ResourceManager m_rm;

		private Panel m_panel;
		private ListView m_listAvailable;

		private TButtonX m_buttonOK;
		private TButtonX m_buttonCancel;

		/// <summary>
		/// Text of the single selected item, or empty; only OnSelectionChanged sets it after
		/// construction.
		/// </summary>
		private string m_strTemplateName;

        #endregion

        #region Constructors

        public RestoreFromDialog(Obbera.DB.Report report)
		{
			m_report = report;
			m_strTemplateName = string.Empty;

			SuspendLayout();

            m_rm = new System.Resources.ResourceManager("Obbera.Modules.Reporting.Obbera.Modules.Reporting", this.GetType().Assembly);
			Icon = (Icon)m_rm.GetObject("ObberaIcon");

			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			Location = new Point(0,0);
			StartPosition = FormStartPosition.CenterParent;
			Text = Localize.GetText(m_rm,"Header.RestoreFrom.Text");

			BackColor = Color.WhiteSmoke;

			m_panel = new Panel();
			m_panel.Dock = DockStyle.Fill;
			m_panel.BackColor = Color.Transparent;
			Controls.Add(m_panel);

			FieldList li = report.SavedTemplates();

			TLabel label = new TLabel();
			label.Left = 10;
			label.Top = 10;
			label.Text = Localize.GetText(m_rm,"Label.AvailableReports.Text");
			m_panel.Controls.Add(label);

			ImageList imageList = new ImageList();
			
            Bitmap squareImg = (Bitmap)m_rm.GetObject("SmallReport.Bitmap");
			// Uses the colour of the top-left pixel as the bitmap's transparent colour.
			squareImg.MakeTransparent(squareImg.GetPixel(0,0));
			imageList.Images.Add(squareImg);

			m_listAvailable = new ListView();
			m_listAvailable.Left = 10;
			m_listAvailable.Top = label.Bottom + 15;
			m_listAvailable.Width = 300;
			m_listAvailable.Height = 200;
			m_listAvailable.View = View.List;
			m_listAvailable.SmallImageList = imageList;
			// Sorted ascending, so item order need not match the FieldList order; only item text
			// is used later.
			m_listAvailable.Sorting = SortOrder.Ascending;
			m_listAvailable.KeyDown += new KeyEventHandler(OnKeyDown);
			m_panel.Controls.Add(m_listAvailable);

			for(int i = 0;i < li.Count;i++)
			{
				ListViewItem item = new ListViewItem();
				item.Text = li.GetField(i);
				item.ImageIndex = 0;
				m_listAvailable.Items.Add(item);
			}

			m_buttonOK = new TButtonX(m_rm,"OK");
			// Stays disabled until exactly one item is selected.
			m_buttonOK.Enabled = false;
			m_buttonOK.Location = new Point(10,m_listAvailable.Bottom + 15);
			m_buttonOK.Click += new EventHandler(OnButtonOK);
			m_panel.Controls.Add(m_buttonOK);

			m_buttonCancel = new TButtonX(m_rm,"Cancel");
			m_buttonCancel.Location = new Point(m_buttonOK.Right + 15,
												m_buttonOK.Top);
			m_buttonCancel.Click += new EventHandler(OnButtonCancel);
			m_panel.Controls.Add(m_buttonCancel);

			// Widens the list to end at the Cancel button's right edge; the form size then adds
			// margins scaled by the colour scheme's scale factor.
			m_listAvailable.Width = m_buttonCancel.Right - m_listAvailable.Left;

			Width = m_listAvailable.Right + (int)(20.0f * ColorScheme.Instance.ScaleFactor);
			Height = m_buttonOK.Bottom + (int)(40.0f * ColorScheme.Instance.ScaleFactor);

			AcceptButton = m_buttonOK;
			CancelButton = m_buttonCancel;

			// Subscribed before the first item is selected, so that selection runs
			// OnSelectionChanged and the dialog opens with TemplateName set and OK enabled.
			m_listAvailable.SelectedIndexChanged += new EventHandler(OnSelectionChanged);

			if(li.Count > 0)
				m_listAvailable.Items[0].Selected = true;
			
			ResumeLayout();
        }

        #endregion

        #region Properties

        public string TemplateName 
		{
			get { return m_strTemplateName; }
		}

        #endregion

        #region Event Handler

        private void OnButtonOK(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
        }

        private void OnButtonCancel(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
		{
			// A multiple selection or no selection clears TemplateName and disables OK.
			if(m_listAvailable.SelectedItems.Count == 1)
			{
				m_strTemplateName = m_listAvailable.SelectedItems[0].Text;
				m_buttonOK.Enabled = true;
			}
			else 
			{
				m_strTemplateName = string.Empty;
				m_buttonOK.Enabled = false;
			}
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Delete)
			{
				if(m_listAvailable.SelectedItems.Count > 0)
				{
					// Asks for confirmation with message 14010; if it is refused, nothing is
					// deleted.
					if(Error.showQuestion(m_rm,14010))
					{
						Obbera.DB.Report report = m_report;
						
						// Deletes by item text, which is the saved template's listed name.
						for(int i = 0;i < m_listAvailable.SelectedItems.Count;i++)
							report.DeleteSavedTemplate(m_listAvailable.SelectedItems[i].Text);

						// fill list again

						FieldList li = report.SavedTemplates();

						// The reloaded items are added without a selection.
						m_listAvailable.Items.Clear();

						for(int i = 0;i < li.Count;i++)
						{
							ListViewItem item = new ListViewItem();
							item.Text = li.GetField(i);
							item.ImageIndex = 0;
							m_listAvailable.Items.Add(item);
						}
					}
				}

				// Delete is marked handled whenever it is pressed, even with nothing selected.
				e.Handled = true;
			}
        }

        #endregion
    }
}
