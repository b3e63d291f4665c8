namespace FenroTor.SysForm
{
    /// <summary>
    /// 新用户类型
    /// </summary>
    public enum DealerType
    {
        /// <summary>
        /// SelectNewUserTypeForm sends the numeric value, so the order fixes the values: Agent 0,
        /// Seller 1.
        /// </summary>
        Agent,
        Seller
    }
}
