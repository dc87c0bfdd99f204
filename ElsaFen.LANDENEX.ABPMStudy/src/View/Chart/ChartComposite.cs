/*
 * Composite chart component that gathers IChartComponent children and draws all of them, in
 * insertion order, into one named TeeChart SeriesGroup. Draw(TChart) creates the group and then
 * formats the first series' X values as date-times shown as hours.
 */
using System;
using System.Collections.Generic;
using Steema.TeeChart.WPF;
using Steema.TeeChart.WPF.Styles;

namespace ElsaFen.LANDENEX.ABPMStudy.View.Chart
{
    internal class ChartComposite : IChartComponent
    {
        private readonly string _graphName;
        private readonly List<IChartComponent> _components = new List<IChartComponent>();

        public ChartComposite(string graphName)
        {
            _graphName = graphName;
        }

        public void Add(IChartComponent component)
        {
            // Null components are ignored rather than stored.
            if (component == null)
            {
                return;
            }
            _components.Add(component);
        }

        public void AddRange(IEnumerable<IChartComponent> components)
        {
            if (components == null)
            {
                return;
            }
            // A null sequence is ignored, but null elements inside a non-null sequence are still
            // added.
            _components.AddRange(components);
        }

        public void Draw(SeriesGroup group)
        {
            foreach (var component in _components)
            {
                component.Draw(group);
            }
        }

        public void Draw(TChart chart)
        {
            // Every call adds a new group under the same name, so drawing twice on one chart adds
            // a second group.
            var group = chart.Chart.Series.AddGroup(_graphName);
            Draw(group);
            // Only the first series gets the hour format, and an empty group gets none.
            if (group.Series.Count > 0)
            {
                group.Series[0].XValues.DateTime = true;
                group.Series[0].DateTimeFormat = "HH";
            }
        }
    }
}
