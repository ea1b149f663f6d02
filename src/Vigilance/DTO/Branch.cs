/*
 * Entity that UserService reads to turn a BranchId into its code.
 */
namespace Vigilance.DTO
{
    public class Branch
    {
        public int BranchId { get; set; }
        public string BranchCode { get; set; }
    }
}
