/*
 * Pairs a dataset name with its rows, held as a non-generic IEnumerable, plus that dataset's
 * manual parameters. Both constructors start ManualParameters as an empty list, so it enumerates
 * without a null check unless someone later assigns null.
 */
using System.Collections;
using System.Collections.Generic;
using Sydabex.Database.Interfaces;
using Sydabex.Report.Models;

namespace Sydabex.Report.Views
{
	public sealed class ReportDatasetView : IQueryView
	{
		public ReportDatasetView()
		{
			ManualParameters = new List<ManualParameter>();
		}

		public ReportDatasetView(string datasetName, IEnumerable dataTable)
		{
			DatasetName = datasetName;
			DataTable = dataTable;
			ManualParameters = new List<ManualParameter>();
		}

		public string DatasetName
		{ get; set; }

		public IEnumerable DataTable
		{ get; set; }

		public IEnumerable<ManualParameter> ManualParameters
		{ get; set; }
	}
}
