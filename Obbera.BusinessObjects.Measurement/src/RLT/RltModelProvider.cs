/*
 * Gives one RltModel per process through Instance; it is created on the first access to Model and
 * shared by all callers after that.
 */
using System;

namespace Obbera.BusinessObjects.Measurement.RLT
{
    public sealed class RltModelProvider
    {
        private readonly Lazy<RltModel> model = new Lazy<RltModel>();
        private RltModelProvider()
        {}

        public static readonly RltModelProvider Instance = new RltModelProvider();

        public Interfaces.RLT.IRltModel Model
        {
            get { return model.Value; }
        }
    }
}
