/*
 * Review-report result that reads nothing from the response body.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UserReviewedAppReceived : WWWReceivedBaseModel
{
    protected override void ConvertToModel(IDictionary body)
    {
    }
}
