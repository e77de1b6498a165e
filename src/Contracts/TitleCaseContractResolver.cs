/*
 * Recases each property name with a leading capital and the rest lower-case before default
 * resolution, so EndPoint becomes Endpoint.
 */
using Newtonsoft.Json.Serialization;
using System;

namespace Seldatro.Contracts
{
    public class TitleCaseContractResolver : DefaultContractResolver
    {
        protected override string ResolvePropertyName(string propertyName)
        {
            var result = propertyName[0].ToString().ToUpper() + propertyName.Substring(1).ToLower();
            return base.ResolvePropertyName(result);
        }
    }
}
