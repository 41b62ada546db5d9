using System;

namespace ProgramEngine
{
	public class ProgramChangeEventArgs : EventArgs
	{
		//Use public for speed reasons!!! Any operations made on those data must not be changed when it was passed as a parameter into eventHandling!!!
        public ProgramChangeData AfterChangeProgram;
        public ProgramChangeData BeforeChangeProgram;

		public ProgramChangeEventArgs()
        {}

		/// <summary>
		/// At least one side must be given: a start passes only the after state, a stop only the
		/// before state, and a change passes both.
		/// </summary>
		public ProgramChangeEventArgs(cProgramEngine.cActiveHeadPGM afterChangeProgram = null, cProgramEngine.cActiveHeadPGM beforeChangeProgram = null)
		{
			if (afterChangeProgram == null && beforeChangeProgram == null)
				throw new ArgumentNullException("Bei ProgramChangeEventArgs müssen parameter angegeben werden!!!");

            if (afterChangeProgram != null)
				AfterChangeProgram = new ProgramChangeData(afterChangeProgram);
			if (beforeChangeProgram != null)
				BeforeChangeProgram = new ProgramChangeData(beforeChangeProgram);

        }

		/// <summary> Clones the <see cref="ProgramChangeEventArgs"/> and returns it as a new instance</summary>
		public ProgramChangeEventArgs Clone()
        {
            // Uses the empty constructor because the other one throws when both sides are null,
            // and a side left null stays null in the copy.
            ProgramChangeEventArgs e = new ProgramChangeEventArgs();

			if (AfterChangeProgram != null)
				e.AfterChangeProgram = AfterChangeProgram.Clone();
			if (BeforeChangeProgram != null)
				e.BeforeChangeProgram = BeforeChangeProgram.Clone();
			return e;
		}
	}
}
