namespace OnePF
{
	public enum SearchStrategy {
	  INSTALLER, //querry the installer to determine with store context to query
	  BEST_FIT, // querry all and select the best fit
		/// <summary>
		/// Query the installer first, falling back to best fit.
		/// </summary>
		INSTALLER_THEN_BEST_FIT
	}
}
