/*
 * Reads the pay token, product name and platform type from the response. The fields are protected,
 * so subclasses can set them directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProvisionAddStoneReceived : WWWReceivedBaseModel
{
    protected string pay_token;
    protected string product_name;
    /// <summary>
    /// Kept as the raw integer; no mapping to platforms is made here.
    /// </summary>
    protected int platform_type;

    public string PayToken { get { return pay_token; } }
    public string ProductName { get { return product_name; } }
    public int PlatformType { get { return platform_type; } }

	protected override void ConvertToModel(IDictionary body)
    {
        pay_token = GetString(body, "pay_token");
        product_name = GetString(body, "product_name");
        platform_type = GetInteger(body, "platform_type");
    }
}
