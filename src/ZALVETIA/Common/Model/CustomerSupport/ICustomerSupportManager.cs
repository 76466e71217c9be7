/*
 * Single-method contract that opens customer support.
 */
namespace ZALVETIA.Common.Model.CustomerSupport
{
    public interface ICustomerSupportManager
    {
        void OpenCustomerSupport();
    }
}
