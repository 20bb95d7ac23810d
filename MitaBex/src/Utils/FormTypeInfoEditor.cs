/*
 * Dialog for choosing a type-info profile, browsing its entries as a two-level tree and editing
 * one entry in the property grid. TypeUtils holds the shared state (CurrentProfile and
 * TypeInfoDict), so each switch sets CurrentProfile before loading or saving. Selecting a profile
 * first saves pending edits, tracked by _changed, then loads the new profile and rebuilds the
 * tree. Add saves the loaded type info under a new name, and Remove deletes a profile's directory
 * after confirmation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MitaBex.Utils
{
    public partial class FormTypeInfoEditor : Form
    {
        /// <summary>
        /// Set by any property grid edit and cleared on each profile switch, after saving.
        /// </summary>
        private bool _changed;

        public FormTypeInfoEditor()
        {
            InitializeComponent();
            Init();
        }

        private void Init()
        {
            try
            {
                // The handler is detached while the list is refilled so the intermediate selection
                // changes do not save or load, then reattached so the assignment below loads the
                // current profile and fills the tree.
                cbbProfiles.SelectedIndexChanged -= CbbProfiles_SelectedIndexChanged;
                cbbProfiles.Items.Clear();
                // Default is always index 0; the Remove logic relies on this position.
                cbbProfiles.Items.Add("Default");
                TypeUtils.GetProfiles().ForEach(x => cbbProfiles.Items.Add(x));
                cbbProfiles.SelectedIndexChanged += CbbProfiles_SelectedIndexChanged;
                // If CurrentProfile is not in the list, FindStringExact returns -1 and no profile
                // is selected.
                cbbProfiles.SelectedIndex = cbbProfiles.FindStringExact(TypeUtils.CurrentProfile);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + "\n" + ex.StackTrace);
            }
        }

        private void CbbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only non-Default profiles (index above 0) can be removed.
                btRemove.Enabled = cbbProfiles.SelectedIndex > 0;

                if (_changed)
                {
                    // Runs while CurrentProfile still names the previous profile, so pending edits
                    // go to it.
                    TypeUtils.SaveTypeInfo();
                }

                _changed = false;

                TypeUtils.CurrentProfile = cbbProfiles.Text;
                TypeUtils.LoadTypeInfo();

                trv.Nodes.Clear();
                // Top-level nodes are the outer dictionary keys and children the inner keys, both
                // sorted; trv_AfterSelect uses the same two keys to find the entry.
                trv.Nodes.AddRange(
                    TypeUtils.TypeInfoDict.OrderBy(x => x.Key).Select(x => new TreeNode(x.Key, (from y in x.Value.OrderBy(y => y.Key) select new TreeNode(y.Key)).ToArray())).ToArray()
                );
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message + "\n" + ex.StackTrace);
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // Saves even when nothing was edited.
            TypeUtils.SaveTypeInfo();
            DialogResult = DialogResult.OK;
        }

        private void trv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Only a child node maps to an editable entry; selecting a top-level node clears
                // the grid.
                if (e.Node.Level == 1)
                {
                    var prop = TypeUtils.TypeInfoDict[e.Node.Parent.Text][e.Node.Text];
                    pgrid.SelectedObject = prop;
                }
                else
                {
                    pgrid.SelectedObject = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbbProfiles.SelectedIndex == 0)
                {
                    // Caught below and only logged, so the user sees nothing.
                    throw new Exception("Cant remove Default profile");
                }

                if (cbbProfiles.Text == "")
                {
                    return;
                }

                if (!DialogUtils.AskForPermission())
                {
                    return;
                }

                // Read before the list changes, because changing the selection switches
                // CurrentProfile.
                string dir = TypeUtils.CurrentProfileDir;
                Logger.Debug($"Removing profile [{cbbProfiles.Text}]...");
                cbbProfiles.Items.RemoveAt(cbbProfiles.SelectedIndex);
                Directory.Delete(dir, true);
                // Selecting Default triggers the selection handler, which loads Default and
                // rebuilds the tree.
                cbbProfiles.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            try
            {
                var dialog = new FormAddProfile();

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var name = dialog.ProfileName;

                // A profile name is rejected if its directory already exists under Profiles.
                if (Directory.Exists(TypeUtils.CurrentTypeInfoDir + "/Profiles/" + name))
                {
                    throw new Exception("Profile name exists!");
                }

                TypeUtils.CurrentProfile = name;
                // Saves the type info currently loaded under the new name before the selection
                // below reloads it.
                TypeUtils.SaveTypeInfo();

                cbbProfiles.Items.Add(name);
                cbbProfiles.SelectedIndex = cbbProfiles.FindStringExact(name);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                // Unlike the other handlers, failures here are also shown to the user.
                DialogUtils.ShowErrMsg(ex.Message);
            }
        }

        private void pgrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            _changed = true;
        }
    }
}
