namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Interface to make metadata interpolatable between segments
    /// </summary>
    public interface ICurvyInterpolatableMetadata : ICurvyMetadata
    {
        /// <summary>
        /// Returns the Value of several Metadata
        /// </summary>
        /// <remarks>
        /// You must provide a generic method which returns your particular type
        /// </remarks>
        object Value { get;  }
        /// <summary>
        /// Interpolate between that and another Metadata
        /// </summary>
        /// <param name="b">Metadata to interpolate to</param>
        /// <param name="f">Fraction between 0 and 1</param>
        /// <returns>interpolated Value</returns>
        object InterpolateObject(ICurvyMetadata b, float f);
    }
    
    /// <summary>
    /// Interface to make metadata interpolatable between segments (typed version)
    /// </summary>
    public interface ICurvyInterpolatableMetadata<U> : ICurvyMetadata, ICurvyInterpolatableMetadata
    {
        /// <summary>
        /// Interpolate between that and another Metadata
        /// </summary>
        /// <param name="b">Metadata to interpolate to</param>
        /// <param name="f">Fraction between 0 and 1</param>
        /// <returns>interpolated Value</returns>
        U Interpolate(ICurvyMetadata b, float f);
    }
}
