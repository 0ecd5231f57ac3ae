namespace Domain.Features.Transactions;

/// <summary>
/// A time charter of a vessel to a company; DateOfReDelivery stays empty until the vessel is back.
/// </summary>
public class Transaction
{
    public int Id { get; set; }
    public string InvoiceNumber { get; set; }
    public int VesselId { get; set; }
    public int CompanyId { get; set; }
    public string TimeCharter { get; set; }
    public string PlaceOfDelivery { get; set; }
    public string PlaceOfRedelivery { get; set; }
    public DateTime DateOfDelivery { get; set; }
    public DateTime? DateOfReDelivery { get; set; }
    public int DurationOfContractInDays { get; set; }
    public decimal DailyRate { get; set; }
    public int CreatedBy { get; set; }
    public int? ModifiedBy { get; set; }
}
