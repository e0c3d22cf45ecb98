using System;
using System.Collections;

namespace RallaRia.EIC.Models.GSx.FileParser
{
	/// <summary>
	/// SequenceKeyword encapsulates a variable-number sequence.
	/// </summary>
	/// <remarks>
	/// Sequence: A variable-length sequence containing additional keywords
	/// (such as individual signals) or a variable-length sequence containing
	/// additional diagnostic structures (Diag_UINT32s, Diag_MapEntrys...Diag_keywords).
	/// E.g. Diag_UINT8, Diag_UINT16, Diag_MapEntry, Diag_MapElement...
	///
	/// ============================
	/// Signal Definition File Format
	/// =============================
	/// 
	///	Diag_Sequence: {sequenceId}
	///	where:
	///
	///	Id: A globally unique sequence identifier. This is used to
	///					reference the sequence from Diagnostic keywords.
	/// 
	/// 
	///Example: Put first n diagnostic keywords after command response by J1939,
	///where n is the value contained in the second byte of the response.
	///
	///WRITECMD _J1939Header_XPN:1 _J1939Header_PF:0 _J1939Header_DA:%DestAddr% _J1939Header_Pri:3 0 ...
	///     Diag_UINT8 0 0 _diag_wr_response _diag_sequence_length{0x30}
	///     Diag_Sequence {0} # n variable-length diag keywords follow
	///     Diag_UINT32   0 _diag_wr_fault_code_1
	///     Diag_UINT8    0 _diag_wr_occurence_count_1
	///     Diag_UINT16   0 _diag_wr_signal_frame_1
	///         #... etc...
	///      # next diag payload after n*sequence_length+sequenceStart
	///      Diag_UINT32    0 _DHUI_payload_total_length
	///
	///Example: Put first n diagnostic structures after command response by J1939,
	///where n is the value contained in the second byte of the response. Map all
	///diagnostic structures into a diag_mapping.
	///
	///WRITECMD _J1939Header_XPN:1 _J1939Header_PF:0 _J1939Header_DA:%DestAddr% _J1939Header_Pri:3 0 ...
	///     Diag_UINT8 0 0 _diag_wr_response _diag_sequence_length {0x30}
	///     Diag_Sequence {0}  # sequence/mapping of n diagnostic structures follow
	///     Diag_UINT8     0 0    _diag_wr_dow_fault_code  
	///     Diag_UINT8     0 0    _diag_wr_occurence_count
	///     Diag_UINT32    0 0    _diag_wr_object_state_flag  
	///     Diag_MapEntry    0 1  _diag_wr_map_id {_diag_sequence_length}
	///     Diag_MapElement 0 0   _diag_wr_swap_occurred 
	///     Diag_MapElement 0 0   _diag_wr_active_dm1_bank 
	///     Diag_MapElement 0 0   _diag_wr_active_dm2_bank
	///     ...etc...
	///
	/// </remarks>

	[Keyword("Sequence")]
	public sealed class SequenceKeyword: IKeyword
	{
		// Private data members
		private string _keywordName;
		/// <summary>
		/// One entry per non-blank token, in the order written on the line.
		/// </summary>
		private int[] _parameters;
		private Parser _parser;

		/// <summary>
		/// Constructor for SequenceKeyword object.
		/// </summary>
		public SequenceKeyword()
		{
		}

		/// <summary>
		/// Process the diagnostic sequence keyword.
		/// </summary>
		/// <param name="parser">Caller.</param>
		/// <param name="parameters">Ids of the sequences that are to be included in the current diagnostic structure.</param>
		public void Process(Parser parser, string parameters)
		{
			if (parser == null)
			{
				throw new ArgumentNullException(Models.NullArgument);
			}

			// Only the space character separates tokens; tabs are not delimiters here and would
			// remain inside a token.
			string delimiter = " ";  // should be singular space in syntax

			_parser = parser;
			// Consecutive spaces produce empty tokens, which the next step drops so they are not
			// converted to ids.
			string[] tokens = parameters.Split(delimiter.ToCharArray());
			
			// Need to take out _any_ spaces!
			ArrayList actualParameters = Utility.ArrayTakeOutSpaces(tokens);

			// An empty or all-space parameter string gives a zero-length array, and that empty
			// sequence is still handed to SetSequence.
			_parameters = new int[actualParameters.Count];
			for (int i = 0; i < actualParameters.Count; i++)
			{
				// A token that is not a plain decimal integer makes Convert.ToInt32 throw, so no
				// sequence is set for the line.
				_parameters[i] = Convert.ToInt32((string)actualParameters[i]);
			}
			
			// At this point all the properties of this object are filled in,
			// so give the parser a chance to have the sequence read the rest of the information
			// on the line as it sees fit.
			parser.ABinaryParser.SetSequence(this);
		}


		/// <summary>
		/// Parser keyword. 
		/// </summary>
		public string KeywordName
		{
			get
			{
				return _keywordName;
			}
			set
			{
				_keywordName = value;
			}
		}

		/// <summary>
		/// The sequences included in the receiving diagnostic structure.
		/// </summary>
		public int[] Parameters
		{
			get
			{
				return _parameters;
			}
		}
	}
}
