/*
 * Collects the "is_validity" entries of the response as ValidFunction items, each with an ID, name
 * and version.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetServerTimeReceived : WWWReceivedBaseModel
{
    public class ValidFunction
    {
        /// <summary>
        /// A null dictionary does not throw; it leaves ID at 0 and Name and Version null.
        /// </summary>
        public ValidFunction(IDictionary dict)
        {
            if (dict != null)
            {
                ID = GetInteger(dict, "id");
                Name = GetString(dict, "name");
                Version = GetString(dict, "ver");
            }
        }

        public int ID { get; private set; }
        public string Name { get; private set; }
        public string Version { get; private set; }
    }

    private List<ValidFunction> validityList = new List<ValidFunction>();
    /// <summary>
    /// Returns the live list, so changes made by callers show in this model.
    /// </summary>
    public List<ValidFunction> ValidifyList { get { return validityList; } }

	protected override void ConvertToModel(IDictionary body)
    {
        IList validFunctionList = GetList(body, "is_validity");
        // If the list is missing, ValidifyList stays empty.
        if (validFunctionList != null)
        {
            foreach (IDictionary vf in validFunctionList)
            {
                ValidFunction f = new ValidFunction(vf);
                validityList.Add(f);
            }
        }
    }
}
