/*
 * Sizes a ComboBox to its widest item. It briefly opens the drop-down through the automation
 * expand/collapse pattern so the item containers exist and can be measured, then closes it again.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ixritra.Client.Global.Extensions
{
    public static class ComboBoxExtensionMethods
    {
        public static void SetWidthFromItems(this ComboBox comboBox)
        {
            var comboBoxAutomationPeer = new ComboBoxAutomationPeer(comboBox);
            var provider = comboBoxAutomationPeer.GetPattern(PatternInterface.ExpandCollapse) as IExpandCollapseProvider;

            // Declared as null first so the lambda can refer to itself and unsubscribe from both
            // events once the width is set.
            EventHandler comboBoxItem_StatusChanged = null;
            comboBoxItem_StatusChanged = (sender, args) =>
            {
                // The handler runs on container-status changes and on drop-down opening. It acts
                // only once the drop-down is open and all containers are generated, because items
                // without containers cannot be measured.
                if (comboBox.IsDropDownOpen && comboBox.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated)
                {
                    double width = 0;
                    foreach (var item in comboBox.Items)
                    {
                        if (comboBox.ItemContainerGenerator.ContainerFromItem(item) is ComboBoxItem comboBoxItem)
                        {
                            comboBoxItem.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                            if (comboBoxItem.DesiredSize.Width > width)
                            {
                                width = comboBoxItem.DesiredSize.Width;
                            }
                        }
                    }
                    comboBox.Width = 19 + width;
                    comboBox.ItemContainerGenerator.StatusChanged -= comboBoxItem_StatusChanged;
                    comboBox.DropDownOpened -= comboBoxItem_StatusChanged;
                    provider?.Collapse();
                }
            };

            comboBox.ItemContainerGenerator.StatusChanged += comboBoxItem_StatusChanged;
            comboBox.DropDownOpened += comboBoxItem_StatusChanged;

            // A disabled ComboBox is not expanded here, so its width is set only later, when its
            // drop-down is first opened.
            if (comboBox.IsEnabled)
                provider?.Expand();
        }
    }
}
