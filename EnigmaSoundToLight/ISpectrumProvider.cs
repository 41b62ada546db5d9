using System;

namespace EnigmaSoundToLight
{
    /// <summary>
    /// Generic interface that enables for a type to provide a spectrum data.
    /// </summary>
    public interface ISpectrumProvider
    {
        /// <summary>
        /// Performs a FFT on the current audio data.
        /// </summary>
        /// <param name="fftBuffer">Buffer for the db values (must be half of the fftsize).</param>
        /// <returns>If data could be read the return value is true.If false, no data could have been read(since i.e.no data is in the source...).</returns>
        Boolean GetFftData(Single[] fftBuffer, Object context);

        /// <summary>
        /// Gets the fft bandIndex based on a specified frequency.
        /// </summary>
        /// <param name="frequency">The frequency to get the fft band index for.</param>
        /// <returns>Fft bandIndex for the specified frequency. -1 if the bandIndex couldn't be determined.</returns>
        Int32 GetFftBandIndex(Single frequency);
    }
}
