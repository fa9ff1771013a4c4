namespace Bramero.Base.Tools
{
	/// <summary>
	/// PDF/S-MIME signing helpers of the base library; the messenger uses only the place a
	/// certificate is kept (dtSYS_Certyficate.F_StoreType_).
	/// </summary>
	public partial class PdfSign
	{
		public enum eCertificateStore { pfxFile, localUser, localMachine }
	}
}
