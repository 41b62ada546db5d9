/*
 * Snapshot of one active head program's settings, used as the before and after sides of a program
 * change event. The public constructor copies every value from an active program, taking Trigger
 * and SourceInfo through their own Clone methods instead of sharing the references. Clone builds a
 * second snapshot the same way through the private parameterless constructor, so outside code can
 * only create one from an active program.
 */
namespace ProgramEngine
{
	public class ProgramChangeData
	{
		public int Category { get; private set; }
		public int Group { get; private set; }
		public int PgmNo { get; private set; }
		public double StepTime { get; private set; }
		public double FadeTime { get; private set; }
		public double DimmingLevel { get; private set; }
		public bool IgnoreMasterDimmer { get; private set; }
		public bool IgnoreSpeedOverride { get; private set; }
		public int Repetitions { get; private set; }
		public uint LoopCount { get; private set; }
		public Layers.Layer.ELayers Layer { get; private set; }
		public Triggers.Trigger Trigger { get; private set; }
		//Interesting if invoced internally:
        public cProgramEngine.ActivePgmSource SourceInfo { get; private set; }

        /// <summary>
        /// activeProgram, its Trigger and its SourceInfo must not be null, since each of them is
        /// dereferenced here.
        /// </summary>
        public ProgramChangeData(cProgramEngine.cActiveHeadPGM activeProgram)
        {
			Category = activeProgram.Category;
			Group = activeProgram.Group;
			PgmNo = activeProgram.PgmNo;
			StepTime = activeProgram.StepTime;
			FadeTime = activeProgram.FadeTime;
			DimmingLevel = activeProgram.DimmingLevel;
			IgnoreMasterDimmer = activeProgram.IgnoreMasterDimmer;
			IgnoreSpeedOverride = activeProgram.IgnoreSpeedOverride;
			Repetitions = activeProgram.Repetitions;
			LoopCount = activeProgram.LoopCount;
			// Reference members are cloned while value members are plain copies.
			Trigger = activeProgram.Trigger.Clone();
			Layer = activeProgram.Layer;
			SourceInfo = activeProgram.SourceInfo.Clone();
		}

		//is private so that only Clone uses it.
		//Can not be created ProgramChangeData emtpy.
		private ProgramChangeData()
		{}

		/// <summary> Clones the <see cref="ProgramChangeData"/> and returns it as a new instance</summary>
		public ProgramChangeData Clone()
		=> new ProgramChangeData
		{
			Category = Category,
			Group = Group,
			PgmNo = PgmNo,
			StepTime = StepTime,
			FadeTime = FadeTime,
			DimmingLevel = DimmingLevel,
			IgnoreMasterDimmer = IgnoreMasterDimmer,
			IgnoreSpeedOverride = IgnoreSpeedOverride,
			Repetitions = Repetitions,
			LoopCount = LoopCount,
			Trigger = Trigger.Clone(),
			Layer = Layer,
			SourceInfo = SourceInfo.Clone(),
		};
	}
}
