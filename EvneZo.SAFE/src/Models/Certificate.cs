/*
 * Plain record of one certificate's raw bytes, linked to an organization id, with an Id and an
 * Order value.
 */
namespace EvneZo.SAFE.Models
{
	public sealed class Certificate
	{
		public int Id { get; set; }

		public int OrganizationId { get; set; }

		public int Order { get; set; }

		public byte[] CertificateData { get; set; }
	}
}
