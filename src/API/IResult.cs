using System;
using Newtonsoft.Json;

#pragma warning disable RECS0092 // Convert field to readonly

namespace Assets.Script.API
{
    /// <summary>
    /// Abstract result class that performs common operations for individual result calls, e.g. reading from JSON
    /// </summary>
    public abstract class IResult<T> where T : IResult<T>, new()
    {

        /// <summary>
        /// Initialize this object's fields from JSON
        /// </summary>
        /// <param name="json">JSON string containing needed data</param>
        protected abstract void FromJSON(string json);

        /// <summary>
        /// Protected, so instances come only from subclasses or Create.
        /// </summary>
        protected IResult()
        {

        }
        /// <summary>
        /// The new() constraint guarantees a parameterless constructor; subclasses only implement
        /// FromJSON to fill the fields.
        /// </summary>
        public static T Create(string json)
        {
            var result = (T)Activator.CreateInstance(typeof(T));
            result.FromJSON(json);
            return result;
        }

       
    }
}
