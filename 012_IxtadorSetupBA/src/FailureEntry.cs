using System.Windows;

namespace Ixtador.Setup.BA
{
	// cause_ and resolution_ hold literal messages; when CauseKey or ResolutionKey is set,
	// the localized string for the key is returned instead.
	public struct FailureEntry
	{
		private string cause_;

		
		public string Cause
		{
			get 
			{ 
				// A non-empty key takes precedence over any literal set through the property.
				if (!string.IsNullOrEmpty(CauseKey))
					return IxtadorBA.GetLocalizedString(CauseKey);
				return cause_; 
			}
			set { cause_ = value;}
		}
		public string CauseKey { get; set; }
		public string ResolutionKey { get; set; }
		
		private string resolution_;
		public string Resolution
		{
			get 
			{
				if (!string.IsNullOrEmpty(ResolutionKey))
					return IxtadorBA.GetLocalizedString(ResolutionKey);
				return resolution_; 
			}
			set { resolution_ = value; }
		}
		public string ResolutionUrl { get; set; }
		public bool ResolutionUrlVisible { get; set; }
		public string ResolutionUrlLabelKey { get; set; }
		/// <summary>
		/// Only the key is stored; the label is resolved each time it is read.
		/// </summary>
		public string ResolutionUrlLabel
		{
			get  { return IxtadorBA.GetLocalizedString(ResolutionUrlLabelKey); }
		}
	}
}
