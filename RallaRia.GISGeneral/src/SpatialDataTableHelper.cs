/*
 * Runs SQL-like operations over a SpatialDataTable: aggregate queries with optional grouping,
 * distinct selects and multi-column sorts. Field lists arrive as comma-separated strings.
 * ParseFields splits them into column names or expressions, ParseExpression turns expressions into
 * a postfix queue by the shunting-yard method, and ConvertRPNToIExpression builds IExpression
 * trees from that queue. Grouping and distinct selects both sort the rows first so that equal keys
 * sit next to each other, then walk the sorted rows and emit one output row per run of equal keys.
 * The sort compares rows through two instance fields, so one instance must not run two sorts at
 * once.
 */
namespace RallaRia.GISGeneral
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    public class SpatialDataTableHelper
    {
        /// <summary>
        /// Sort keys for the current SortDataRows call, compared in list order. Merge reads them,
        /// so they must be set before MergeSort starts.
        /// </summary>
        private List<IExpression> _sortExpressions;
        /// <summary>
        /// Rows being sorted. MergeSort only rearranges integer indices into this array, and
        /// SortDataRows maps those indices back to rows at the end.
        /// </summary>
        private SpatialRow[] _unsortedRows;
    

        /// <summary>
        /// String front end: parses both field lists into expressions, then runs the
        /// expression-based overload, so the same grouping rules apply to both.
        /// </summary>
        public SpatialDataTable GetAggregate(SpatialDataTable dataTable, string selectFields, string groupingFields, List<ISpatialFilter> filters)
        {
            List<IExpression> selectExpressions = GetExpression(dataTable, selectFields);
            // Group fields go through the same parser, so a group key can be a plain column or a
            // computed expression.
            List<IExpression> groupExpressions = GetExpression(dataTable, groupingFields);

            return GetAggregate(dataTable, selectExpressions, groupExpressions, filters);
        }

        /// <summary>
        /// Builds one IExpression per comma-separated field. Known columns become simple column
        /// expressions, any other text is parsed as an expression, and each result takes the
        /// field's alias as its Name. Null or empty input yields an empty list.
        /// </summary>
        public List<IExpression> GetExpression(SpatialDataTable dataTable, string selectFields)
        {
            List<IExpression> fieldList = new List<IExpression>();
            List<FieldInformation> parsedFields = ParseFields(selectFields, dataTable);

            foreach (FieldInformation parsedField in parsedFields)
            {
                // An empty Expression means ParseFields matched a column and set FieldName.
                // Without an alias, the Name stays the lowercased column name.
                if (parsedField.Expression == string.Empty || parsedField.Expression == null)
                {
                    IExpression selectField = ExpressionFactory.GetSimpleExpression(dataTable.Columns[parsedField.FieldName]);
                    selectField.Name = parsedField.FieldAlias;
                    
                    fieldList.Add(selectField);                       
                }
                else
                {
                    //put this expression into an RPN expression thing
                    Queue<string> pendingExpression = ParseExpression(parsedField.Expression);
                    // Turns the postfix queue into a tree. For sum([slope]*2), the queue slope, 2,
                    // *, sum becomes a sum over slope times the constant 2.
                    IExpression onExpression = ConvertRPNToIExpression(pendingExpression, dataTable);
                    onExpression.Name = parsedField.FieldAlias;
                    fieldList.Add(onExpression);
                }
            }
            return fieldList;
        }

        /// <summary>
        /// Used by Sql Aggregates.
        /// </summary>
        public SpatialDataTable GetAggregate(SpatialDataTable dataTable, List<IExpression> selectFields, List<IExpression> groupFields, List<ISpatialFilter> filters)
        {
            //Historically groups were not reset after operations, reset function fixes the issue. It's not optimal, but it's faster than reading the shapefile again
            SpatialDataTable.ResetFilters(filters);

            // The output table has one column per select expression, in select order, so output
            // column j is filled from selectFields[j].
            SpatialDataTable dataTable2 = new SpatialDataTable();

            foreach (IExpression expression in selectFields)
            {
                dataTable2.Columns.Add(expression.Name, expression.DataType);
            }
            //set destination table as resizeable
            dataTable2.BeginLoadData();
            
            // All source rows are taken here. Filters are applied per row below.
            SpatialRow[] dataRowsOfTable = dataTable.Select();    
            // Without grouping, every row that passes the filters feeds every select expression,
            // and a single summary row results.
            if (groupFields == null || groupFields.Count==0 )
            {
                foreach (SpatialRow dr in dataRowsOfTable)
                {
                    if (IsInFilterList(filters, dr))
                    {
                        foreach (IExpression expression in selectFields)
                        {
                            expression.VisitRow(dr);
                        }
                    }
                }

                // The one output row carries each expression's accumulated value.
                SpatialRow dr0 = dataTable2.NewRow();
                for (int j = 0; j < selectFields.Count; j++)
                {
                    dr0[j] = selectFields[j].ObjectValue;                    
                }
            }
            else
            {
                //if we are grouping by a composite expression, we create columns for those values because they are going to be
                //a key to the next sort
                string fieldsToSortBy = string.Empty;
                List<IExpression> compositeGroupFields = new List<IExpression>();
                foreach (IExpression groupField in groupFields)
                {
                    // Builds the bracketed sort-key list; for example, group fields a and b give
                    // [a],[b].
                    fieldsToSortBy += fieldsToSortBy == string.Empty ? "[" + groupField.Name + "]" : ",[" + groupField.Name + "]";
                    
                    // A group field that is not a plain column value must be a non-aggregate
                    // expression. Its value is stored in a new column on the source table, under
                    // the expression's name, so the sort can key on it. Aggregates cannot be group
                    // keys and throw.
                    if (!(groupField is ISimpleValue))
                    {
                        if (groupField is ISimpleExpression)
                        {
                            compositeGroupFields.Add(groupField);
                            dataTable.Columns.Add(groupField.Name, groupField.DataType);
                        }
                        else
                        {
                            throw new NotImplementedException("grouping by aggregates?");
                        }
                    }
                }
                
                if (compositeGroupFields.Count > 0)
                {
                    // Fills the added columns for every source row, whether or not it passes the
                    // filters, so that SortDataTable and the group comparison can read them like
                    // any other column.
                    foreach (SpatialRow currentRow in dataRowsOfTable)
                    {
                        foreach (IExpression groupField in compositeGroupFields)
                        {
                            groupField.VisitRow(currentRow);
                            currentRow[groupField.Name] = groupField.ObjectValue;
                        }
                    }   
                }

                //need to sort by groups
                SpatialRow[] dataRowsSelected = SortDataTable(dataTable, fieldsToSortBy);

                // Walks the sorted rows and collects a run of equal group keys. Rows that fail the
                // filters are skipped without ending the run, because previousRow stays on the
                // last accepted row.
                SpatialRow previousRow = null;
                List<SpatialRow> rowsInGroup = new List<SpatialRow>();
                foreach (SpatialRow dr in dataRowsSelected)
                {
                    if (IsInFilterList(filters, dr))
                    {

                        if (previousRow == null)
                        {
                            //beginning of the loop
                            rowsInGroup.Add(dr);
                            previousRow = dr;
                        }
                        else if (AreInSameGroup(previousRow, dr, groupFields))
                        {
                            rowsInGroup.Add(dr);
                            previousRow = dr;
                        }
                        else
                        {
                            // The key changed, so the collected group is fed to the select
                            // expressions and written as one output row before the current row
                            // opens the next group.
                            foreach (SpatialRow dr1 in rowsInGroup)
                            {
                                foreach (IExpression expression in selectFields)
                                {
                                    expression.VisitRow(dr1);
                                }
                            }

                            SpatialRow dr4 = dataTable2.NewRow();
                            for (int j = 0; j < selectFields.Count; j++)
                            {
                                dr4[j] = selectFields[j].ObjectValue;
                            }

                            rowsInGroup.Clear();
                            // The row that broke the run becomes the first member of the new
                            // group.
                            rowsInGroup.Add(dr);
                            previousRow = dr;

                            //reset the selected expressions for the new group
                            foreach (IExpression expression in selectFields)
                            {
                                // Reset after writing, so the next group's aggregates start empty.
                                expression.Reset();
                            }
                        }
                    }
                }
                
                //group loop just exited and added a row to the SpatialDataTable, we have to write the rows that were in the last group
                if (rowsInGroup.Count > 0)
                {
                    // The last group never meets a key change inside the loop, so it is flushed
                    // here. If no row was accepted, nothing is written.
                    foreach (SpatialRow dr2 in rowsInGroup)
                    {
                        foreach (IExpression expression in selectFields)
                        {
                            expression.VisitRow(dr2);
                        }
                    }


                    SpatialRow dr5 = dataTable2.NewRow();
                    for (int j = 0; j < selectFields.Count; j++)
                    {
                        dr5[j] = selectFields[j].ObjectValue;
                    }
                }
            }
            dataTable2.EndLoadData();
            return dataTable2;
        }



        /// <param name="sourceTable">data table on which to perform a distinct select</param>
        /// <param name="fieldList">list of fields separated by commas, they may contain aliases</param>
        /// <param name="rowFilter">rows to select before</param>
        public SpatialDataTable SelectDistinct(SpatialDataTable sourceTable, string fieldList, List<ISpatialFilter> rowFilter, List<ISpatialFilter> groupBy)
        {
            // Output columns take the alias as their name and the source column's type.
            // fieldListString collects the plain field names used as sort keys.
            SpatialDataTable destinationTable2 = new SpatialDataTable();

            List<FieldInformation> fieldInformationList = ParseFields(fieldList, sourceTable);
            string fieldListString = string.Empty;
            foreach (FieldInformation fieldInformation in fieldInformationList)
            {
                destinationTable2.Columns.Add(fieldInformation.FieldAlias, sourceTable.Columns[fieldInformation.FieldName].DataType);
                
                fieldListString += fieldListString == string.Empty ? fieldInformation.FieldName : "," + fieldInformation.FieldName;
            }

            //Parse groupBy fields
            if (groupBy != null)
            {
                // Group-by columns are appended as secondary sort keys. A distinct value that
                // occurs in two groups is therefore emitted once per group.
                foreach (ISpatialFilter filter in groupBy)
                {
                    if (fieldListString != string.Empty)
                    {
                        fieldListString = fieldListString + "," + filter.ColumnName;
                    }
                    else
                    {
                        fieldListString = filter.ColumnName;
                    }
                }
            }

            //get the filtered rows
            SpatialRow[] selectedSourceRows = sourceTable.Select(rowFilter);

            //sort the selected rows by the distinct select order, this will cause rows that belong in the same group to be together
            SpatialDataTableHelper dtHelper = new SpatialDataTableHelper();
            // A separate helper instance performs the sort, so its sort-state fields are the ones
            // overwritten.
            selectedSourceRows = dtHelper.SortDataRows(selectedSourceRows, fieldListString, sourceTable.Columns);

            // Despite the names, currentRow is the row handled on the previous step and
            // previousRow is the row being handled now. Null means no run is open.
            SpatialRow currentRow = null; //no group
            destinationTable2.BeginLoadData();
            {
                for (int currentRowIndex = 0; currentRowIndex < selectedSourceRows.Length; currentRowIndex++)
                {
                    SpatialRow previousRow = selectedSourceRows[currentRowIndex];
                    //check if we're in the same group separated out by the select options
                    if (currentRow != null && groupBy != null && groupBy.Count > 0)
                    {
                        // A change in any group-by column closes the run, even when the distinct
                        // fields match.
                        foreach (ISpatialFilter groupByFilter in groupBy)
                        {
                            if (CompareValues(currentRow[groupByFilter.ColumnName], previousRow[groupByFilter.ColumnName]) == false)
                            {
                                currentRow = null;
                                break;
                            }

                        }
                    }
                    // Starts a new output row whenever a run begins. With sorted values 1, 1, 2,
                    // this writes rows 1 and 2.
                    if (currentRow == null || AreInSameGroup(currentRow, previousRow, fieldInformationList) == false)
                    {
                        object[] newRow = new object[destinationTable2.Columns.Count];
                        {
                            int c = 0;
                            foreach (FieldInformation fieldInfo in fieldInformationList)
                            {
                                newRow[c] = previousRow[fieldInfo.FieldName];
                                c++;
                            }
                        }
                        destinationTable2.LoadDataRow(newRow);
                    }
                    currentRow = previousRow;
                }
            }
            destinationTable2.EndLoadData();
            return destinationTable2;
        }

        /// <summary>
        /// Null-aware equality: two nulls match, a single null never matches, and otherwise the
        /// first object's Equals decides.
        /// </summary>
        static public bool CompareValues(object A, object B)
        {

            if (A == null && B == null)
            {
                return true;
            }
            else if (A == null || B == null)
            {
                return false;
            }
            return A.Equals(B);
        }
        /// <summary>
        /// Every filter must pass (a logical AND). A null or empty list, and any null entries,
        /// accept the row.
        /// </summary>
        static public bool IsInFilterList(List<ISpatialFilter> filters, SpatialRow row)
        {
            if (filters != null && filters.Count != 0)
            {
                foreach (ISpatialFilter filter in filters)
                {
                    if (filter != null && filter.Evaluate(row) == false)
                    {
                        return false;
                    }
                }
            }
            return true;
        }



        #region Sort Utility

        /// <param name="sortFields">ie "[Elevation],[Slope],[Flow Accumulation]"</param>
        public SpatialRow[] SortDataRows(SpatialRow[] rows, string sortFields, SpatialColumnCollection columnInfo)
        {
            // Sorts an array of row indices instead of the rows themselves. The field list is
            // parsed against the first row's table, but the key expressions come from columnInfo.
            // Empty input returns an empty array without touching the sort fields.
            int arrayCount = rows.Length;
            int[] unsortedList = new int[arrayCount];
            SpatialRow[] sortedRows = new SpatialRow[arrayCount];

            if (arrayCount > 0)
            {
                //initialize list of array index values
                for (int c = 0; c < arrayCount; c++)
                {
                    unsortedList[c] = c;
                }

                List<FieldInformation> fieldsToSort = ParseFields(sortFields, rows[0].Table);
                _sortExpressions = new List<IExpression>();
                // One simple column expression per sort field, in the order listed, so the first
                // field is the primary key.
                for (int c = 0; c < fieldsToSort.Count; c++)
                {
                   _sortExpressions.Add(ExpressionFactory.GetSimpleExpression(columnInfo[fieldsToSort[c].FieldName]));                    
                }
                
                _unsortedRows = rows;
                MergeSort(ref unsortedList, 0, arrayCount - 1);

                //sort actual list of rows
                for (int c = 0; c < arrayCount; c++)
                {
                    // Maps the sorted indices back to rows; for example, indices 2, 0, 1 put the
                    // third input row first.
                    sortedRows[c] = _unsortedRows[unsortedList[c]];
                }
            }
            return sortedRows;
        }

        /// <summary>
        /// Copies the table's rows into an array and sorts it. SortDataRows then stores that same
        /// array as _unsortedRows.
        /// </summary>
        public SpatialRow[] SortDataTable(SpatialDataTable dt, string sortFields)
        {
            int arrayCount = dt.Rows.Count;
            SpatialRowCollection rows = dt.Rows;
            _unsortedRows = new SpatialRow[arrayCount];

            for (int c = 0; c < arrayCount; c++)
            {
                _unsortedRows[c] = rows[c];
            }

            return SortDataRows(_unsortedRows, sortFields, dt.Columns);

        }

        /// <summary>
        /// Top-down recursive merge sort over the inclusive index range startIndex..endIndex. For
        /// 0..4 the middle is 2, so 0..2 and 3..4 are sorted and then merged. A range of one
        /// element ends the recursion.
        /// </summary>
        private void MergeSort(ref int[] unsortedList, int startIndex, int endIndex)
        {
            int diff = endIndex - startIndex;

            if (startIndex < endIndex)
            {
                int indexMiddle = (startIndex + (diff / 2));

                // Sort the left side
                // Note that the left side is from the startIndex 
                // to the middle
                MergeSort(ref unsortedList, startIndex, indexMiddle);

                // Sort the right
                // Note that the right side is from the middle+1 
                // to the end
                MergeSort(ref unsortedList, indexMiddle + 1, endIndex);


                // Merge the left and right side together using temporary index list for sorting
                Merge(ref unsortedList, startIndex, indexMiddle, endIndex);
            }

        }

        /// <summary>
        /// Merges the sorted index runs left..mid and mid+1..right by comparing the rows the
        /// indices point at.
        /// </summary>
        private void Merge(ref int[] unsortedList, int left, int mid, int right)
        {
            int[] tempList = new int[right - left + 1];

            //copy the left side of the data into the temp list
            for (int c = left; c <= mid; c++)
            {
                // The left run is copied in ascending order to the start of tempList.
                tempList[c - left] = unsortedList[c];
            }

            //copy the right subarray into temp array
            int rightIndex = mid + 1;
            // The right run is copied in reverse to the end of tempList, so the temp list rises
            // and then falls. The merge can then take from either end without checking whether a
            // run is used up, because an exhausted side's index lands on the other run's largest
            // entry.
            int tempIndex = right - left;
            while (rightIndex <= right)
            {
                tempList[tempIndex] = unsortedList[rightIndex];
                tempIndex--;
                rightIndex++;
            }

            //sort right part halfway, index middle
            rightIndex = right - left;

            //sort left part halfway, start from the beginning of the temp sorted list array
            int leftIndex = 0;

            // Trace: runs with keys 1,3 and 2,4 give tempList keys 1,3,4,2. The steps take 1 from
            // the left, 2 from the right, 3 from the left, then 4.
            for (int currentIndex = left; currentIndex <= right; currentIndex++)
            {

                SpatialRow leftRow = _unsortedRows[tempList[leftIndex]];
                SpatialRow rightRow = _unsortedRows[tempList[rightIndex]];

                // Sort keys are compared in order, and the first nonzero result decides. If all
                // keys are equal, the result stays 0.
                int sorted = 0;
                for (int i = 0; i < _sortExpressions.Count; i++)
                {
                    sorted = _sortExpressions[i].CompareRow(leftRow, rightRow);
                    if (sorted != 0)
                    {
                        break;
                    }
                }
                // Only a strictly smaller left row is taken from the left. Ties take the
                // right-hand entry, so equal rows need not keep their input order.
                if (sorted < 0)
                {
                    unsortedList[currentIndex] = tempList[leftIndex];
                    leftIndex++;
                }
                else
                {
                    unsortedList[currentIndex] = tempList[rightIndex];
                    rightIndex--;
                }
            }
        }
        #endregion
        
        #region Sql Client portion

        /// <summary>
        /// Result of parsing one field. FieldAlias is the text after " as ", or FieldName when
        /// there is none, which leaves it null for an expression without an alias.
        /// </summary>
        struct FieldInformation
        {
            //either FieldName or Expression will be valid
            public string FieldName;
            public string FieldAlias;
            public string Expression;
        }

        /// <summary>
        /// Parses out the SELECT DISTINCT part of the SpatialDataTable Convert() function.
        /// </summary>
        /// <returns>parsed field separated out by Field Name or expression</returns>
        private static List<FieldInformation> ParseFields(string fieldList, SpatialDataTable dataTable)
        {
            // Lowercases the whole list, then splits it on commas outside [] and (). The bracket
            // and parenthesis flags are single booleans, so nesting is not counted and the first
            // ')' ends the protected span. Each piece is then split on " as " into name and alias.
            List<FieldInformation> selectFields = new List<FieldInformation>();

            if(fieldList != null && fieldList != "")
            {
                fieldList = fieldList.ToLower();
                List<string> fieldList2 = new List<string>();
                bool inBracket = false;
                bool inParenthesis = false;
                string field = string.Empty;
                for (int i = 0; i < fieldList.Length; i++)
                {
                    //Keep track of expressions separated by commas
                    if (inBracket == false && fieldList[i] == '[')
                    {
                        inBracket = true;
                    }
                    else if (inBracket && fieldList[i] == ']')
                    {
                        inBracket = false;
                    }
                    if (inParenthesis == false && fieldList[i] == '(')
                    {
                        inParenthesis = true;
                    }
                    else if (inParenthesis && fieldList[i] == ')')
                    {
                        inParenthesis = false;
                    }
                    //Add the current field upon encountering a comma
                    if (inBracket == false && inParenthesis == false && fieldList[i] == ',')
                    {
                        fieldList2.Add(field);
                        field = string.Empty;
                    }
                    else
                    {
                        field = field + fieldList[i];
                    }
                }

                // The last piece has no trailing comma, so it is added here.
                if (field != "")
                {
                    fieldList2.Add(field);
                }

                string[] choppedUpFields = fieldList2.ToArray();

                for (int i = 0; i < choppedUpFields.Length; i++)
                {

                    FieldInformation parsedField = new FieldInformation();

                    string fieldName = choppedUpFields[i].Trim().ToLower();

                    // More than one " as " in a piece is a syntax error.
                    string[] fieldFragments = fieldName.Split(new string[] { " as " }, StringSplitOptions.None);

                    if (fieldFragments.Length > 2)
                    {
                        throw new SyntaxErrorException(choppedUpFields[i]);
                    }

                    // Brackets are stripped only at the ends, so [slope] becomes slope while
                    // sum([slope]) is left whole.
                    fieldFragments[0] = fieldFragments[0].TrimStart("[".ToCharArray());
                    fieldFragments[0] = fieldFragments[0].TrimEnd("]".ToCharArray());

                    // For example, "[elevation] as elev" gives FieldName elevation with alias elev
                    // when the table has that column. Otherwise the text is kept as an expression.
                    string columnName = fieldFragments[0].Trim();
                    //see if it's a known column name
                    if (dataTable.Columns.Contains(columnName))
                    {
                        parsedField.FieldName = fieldFragments[0];
                    }
                    else
                    {
                        //maybe it's an expression
                        parsedField.Expression = fieldFragments[0];
                    }

                    //set alias and field name
                    if (fieldFragments.Length == 2)
                    {
                        parsedField.FieldAlias = fieldFragments[1];
                    }
                    else
                    {
                        parsedField.FieldAlias = parsedField.FieldName;
                    }
                    selectFields.Add(parsedField);
                }
            }

            return selectFields;
        }

        /// <summary>
        /// Parses out the SELECT AGGREGATEFUNCTION(FieldName) portion of the expression and puts it ready for expression tree evaluation.
        /// </summary>
        private static Queue<string> ParseExpression(string expression)
        {
            // Shunting-yard conversion to postfix: operands collect in buffer, operators and
            // function names wait on operatorStack, and finished tokens go to the queue. For
            // sum([slope]*2), the queue becomes slope, 2, *, sum.
            string buffer = string.Empty;
            Stack<string> operatorStack = new Stack<string>();
            Queue<string> sourceExpression = new Queue<string>();
            string symbol;
            //System has to handle expressions in square brackets as values in case they have any operators in them
            bool inBracket = false;

            for (int i = 0; i < expression.Length; i++)
            {
                char symbol2 = expression[i];

                switch (symbol2)
                {
                    // Text inside [] is kept literally, so names containing spaces or operator
                    // characters stay one operand. The opening and closing brackets themselves are
                    // not copied.
                    case '[':
                        if (inBracket)
                        {
                            buffer = buffer + symbol2;
                        }
                        else
                        {
                            inBracket = true;
                        }
                        break;
                    case ']':
                        inBracket = false;
                        // An empty trim-character array makes TrimStart and TrimEnd remove
                        // whitespace.
                        buffer = buffer.TrimStart("".ToCharArray());
                        buffer = buffer.TrimEnd("".ToCharArray());
                        break;
                    // An unbracketed comma separates function arguments, as in elapsedtime(a,b),
                    // and only flushes the pending operand.
                    case ',':
                        if (inBracket == false)
                        {
                            //State 4,  Closing parenthesis
                            if (buffer != "")
                            {
                                sourceExpression.Enqueue(buffer);
                                buffer = "";
                            }
                        }
                        else
                        {
                            buffer = buffer + symbol2;
                        }
                        break;
                    case ')':
                        //State 4,  Closing parenthesis
                        if (inBracket)
                        {
                            buffer = buffer + symbol2;
                        }
                        else
                        {
                            if (buffer != "")
                            {
                                sourceExpression.Enqueue(buffer);
                                buffer = "";
                            }

                            // Pops operators to the queue until the matching "(". Running out of
                            // stack without finding one is a balancing error.
                            symbol = operatorStack.Pop();
                            while (symbol != "(" && operatorStack.Count > 0)
                            {
                                sourceExpression.Enqueue(symbol);
                                symbol = operatorStack.Pop();
                            }
                            if (symbol != "(")
                            {
                                throw new ArgumentException("parentheses-balancing error");
                            }
                            // If a function name sat under the "(", it is emitted right after its
                            // arguments, giving a postfix order such as a, b, elapsedtime.
                            if (operatorStack.Count > 0)
                            {
                                string function = operatorStack.Peek();
                                switch (function)
                                {
                                    //State 6,  Function or operator preceeding parenthesis
                                    case "recordcount":
                                    case "sum":
                                    case "min":
                                    case "max":
                                    case "avg":
                                    case "elapsedtime":
    
                                        sourceExpression.Enqueue(function);
                                        operatorStack.Pop();
                                        break;
                                }
                            }

                        }
                        break;
                    case '(':
                        if (inBracket)
                        {
                            buffer = buffer + symbol2;
                        }
                        else
                        {
                            //State 6,  Function or operator preceeding parenthesis
                            if (buffer == "recordcount" || buffer == "sum" || buffer == "min" ||
                                buffer == "max" || buffer == "avg" || buffer == "elapsedtime")
                            {
                                // Function names are pushed just below their "(" so the matching
                                // ")" can emit them.
                                operatorStack.Push(buffer);
                                buffer = "";
                            }
                            operatorStack.Push(symbol2.ToString());
                        }
                        break;
                    case '*':
                    case '+':
                    case '-':
                    case '/':

                        if (inBracket == false)
                        {
                            if (buffer != "")
                            {
                                sourceExpression.Enqueue(buffer);
                            }

                            // Stacked operators of equal or higher precedence are emitted first.
                            // Popping stops at "(", whose precedence is 0. For a-b*c this yields
                            // a, b, c, *, -.
                            if (operatorStack.Count > 0)
                            {
                                symbol = operatorStack.Peek();
                                bool keepGoing = true;
                                while (operatorStack.Count > 0 && keepGoing != false)
                                {
                                    int operatorAssociativity = OperatorAssociativity(symbol2);
                                    // Both associativity codes produced here (1 and 4) pop on
                                    // less-or-equal precedence, so every operator groups left to
                                    // right: a/b*c becomes a, b, /, c, *.
                                    if ((operatorAssociativity == 1 || operatorAssociativity == 4) && OperatorPrecedence(symbol2.ToString()) <=
                                        OperatorPrecedence(symbol) || operatorAssociativity == 3 && OperatorPrecedence(symbol2.ToString()) < OperatorPrecedence(symbol))
                                    {
                                        operatorStack.Pop();
                                        sourceExpression.Enqueue(symbol);
                                        if (operatorStack.Count > 0)
                                        {
                                            symbol = operatorStack.Peek();
                                        }
                                    }
                                    else
                                    {
                                        keepGoing = false;
                                    }
                                }
                            }
                            operatorStack.Push(symbol2.ToString());
                            buffer = "";
                        }
                        else
                        {
                            buffer = buffer + symbol2;
                        }
                        break;
                    case '\\':
                    case '.':
                    default:
                        // Outside brackets the buffer is trimmed after each character, so spaces
                        // are dropped: unbracketed flow acc reads as flowacc.
                        buffer = buffer + symbol2;
                        if (inBracket == false)
                        {
                            //trim spaces if not inbracket
                            buffer = buffer.Trim();
                        }
                        break;
                }
            }

            if (buffer != string.Empty)
            {
                sourceExpression.Enqueue(buffer);
            }


            // Operators still waiting are emitted. A leftover "(" means the input is unbalanced.
            while (operatorStack.Count > 0)
            {
                symbol = operatorStack.Pop();
                //mismatched '('
                if (symbol == ")" || symbol == "(")
                {
                    throw new ArgumentException("parentheses-balancing error");
                }
                else
                {
                    sourceExpression.Enqueue(symbol);
                }
            }

            return sourceExpression;
        }

        /// <summary>
        /// Function names and other symbols fall to the default of 10, above every arithmetic
        /// operator.
        /// </summary>
        private static int OperatorPrecedence(string operatorSymbol)
        {
            int Precedence;
            switch (operatorSymbol)
            {
                case ")":
                case "(":
                    Precedence = 0;
                    break;
                case "-":
                case "+":
                    Precedence = 2;
                    break;
                case "*":
                case "/":
                    Precedence = 4;
                    break;
                case "^":
                    Precedence = 6;
                    break;
                default:
                    Precedence = 10;
                    break;
            }
            return Precedence;
        }

        /// <summary>
        /// Only '+' and '*' get 1; every other character gets 4.
        /// </summary>
        private static int OperatorAssociativity(char c)
        {
            switch (c)
            {
                case '+':
                case '*':
                    return 1;
                case '-':
                case ')':
                case '/':
                default:
                    return 4;
            }
        }

        /// <summary>
        /// Evaluates the postfix queue on a stack of expressions, and the expression left on top is
        /// the result. For slope, 2, *, sum: slope becomes a column expression, 2 a long constant,
        /// * combines them, and sum wraps the product.
        /// </summary>
        private static IExpression ConvertRPNToIExpression(Queue<string> rpnExpression, SpatialDataTable dataTable)
        {
            Stack<IExpression> evaluationStack = new Stack<IExpression>();

            while (rpnExpression.Count > 0)
            {
                string buffer = rpnExpression.Dequeue();
                // Any surrounding brackets are trimmed before the token is matched.
                buffer = buffer.Trim(new char[] { '[', ']' });

                switch (buffer)
                {
                    case "recordcount":
                    case "sum":
                    case "min":
                    case "max":
                    case "avg":
                        evaluationStack.Push(GetAggregateExpression(evaluationStack.Pop(), buffer));
                        break;
                    case "elapsedtime":
                        // Arguments come off in reverse: for elapsedtime(distance, seconds), the
                        // second argument is on top.
                        IExpression seconds = evaluationStack.Pop();
                        IExpression distance = evaluationStack.Pop();
                        evaluationStack.Push(ExpressionFactory.GetElapsedTimeExpression(distance, seconds));
                        break;
                    case "*":
                    case "-":
                    case "/":
                    case "+":
                        // The right operand is popped first. Only * and / are built, so + and -
                        // reach GetSimpleExpression and throw NotSupportedException.
                        IExpression operand2 = evaluationStack.Pop();
                        IExpression operand1 = evaluationStack.Pop();
                        evaluationStack.Push(GetSimpleExpression(operand1, operand2, buffer));
                        break;
                    default:
                        //there's a local value named loadType, means it's propably an old RULE
                        //let's use this shapefiles loaded columns values so it will work
                        if (buffer == SpatialValueType.LoadType.ToString().ToLower() && dataTable.Columns.Contains("DefinedTypeValue") == true)
                        {
                            IExpression newExpression = ExpressionFactory.GetSimpleExpression(dataTable.Columns["DefinedTypeValue"]);
                            evaluationStack.Push(newExpression);
                        }
                        //is it a column name?
                        else if(dataTable.Columns.Contains(buffer))
                        {
                            IExpression newExpression = ExpressionFactory.GetSimpleExpression(dataTable.Columns[buffer]);
                            evaluationStack.Push(newExpression);
                        }
                        // it's something else, check to see if it's a constant
                        else 
                        {
                            // A token counts as a number when every character is numeric apart
                            // from at most one '.'. So 2.5 becomes a double constant, 2 becomes a
                            // long, and 2.5.1 falls through to the syntax error.
                            bool isNumber = true;
                            byte decimalCount = 0;
                            for (int c = 0; c < buffer.Length; c++)
                            {
                                if (buffer[c] == '.')
                                {
                                    decimalCount++;
                                    if (decimalCount > 1)
                                    {
                                        isNumber = false;
                                        break;
                                    }
                                    continue;
                                }
                                else if (char.IsNumber(buffer[c]) == false)
                                {
                                    isNumber = false;
                                    break;
                                }
                            }

                            if (isNumber == true)
                            {
                                if (decimalCount == 1)
                                {
                                    IExpression newExpression = new ConstantExpression<double>(Convert.ToDouble(buffer));
                                    evaluationStack.Push(newExpression);
                                }
                                else
                                {
                                    IExpression newExpression = new ConstantExpression<long>(Convert.ToInt64(buffer));
                                    evaluationStack.Push(newExpression);
                                }
                            }
                            else
                            {
                                throw new SyntaxErrorException(string.Format("Can't resolve {0}, field doesn't exist.", buffer));
                            }
                        }
                        break;
                }
            }

            return evaluationStack.Pop();
        }


        /// <summary>
        /// Maps an aggregate name to its factory method. elapsedtime is built by the caller and is
        /// never passed here.
        /// </summary>
        private static IExpression GetAggregateExpression(IExpression tempExpression, string buffer)
        {
            switch (buffer)
            {
                case "recordcount":
                    return ExpressionFactory.GetRecordCountAggregateExpression(tempExpression);
                case "sum":
                    return ExpressionFactory.GetSumAggregateExpression(tempExpression);
                case "max":
                    return ExpressionFactory.GetMaxAggregateExpression(tempExpression);
                case "avg":
                    return ExpressionFactory.GetAvgAggregateExpression(tempExpression);
                case "min":
                    return ExpressionFactory.GetMinAggregateExpression(tempExpression);
                default:
                    throw new NotSupportedException("aggregate function not supported" + buffer);
            }
        }

        private static IExpression GetSimpleExpression(IExpression operand1, IExpression operand2, string buffer)
        {
            IExpression newExpression;
            switch (buffer)
            {
                case "*":
                    newExpression = ExpressionFactory.GetMultiplicationExpression(operand1, operand2);
                    break;
                case "/":
                    newExpression = ExpressionFactory.GetDivisionExpression(operand1, operand2);
                    break;
                default:
                    throw new NotSupportedException("operator not supported:" + buffer);
            }
            return newExpression;
        }
        #endregion

        #region Group By portion

        /// <summary>
        /// Rows share a group when every group expression reports them equal through its two-row
        /// Equals. An empty list puts all rows in one group.
        /// </summary>
        private static bool AreInSameGroup(SpatialRow previousRow, SpatialRow dr, List<IExpression> groupFields)
        {
            for (int i = 0; i < groupFields.Count; i++)
            {
                if (!groupFields[i].Equals(dr, previousRow))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Distinct-select variant that compares the named field values with CompareValues.
        /// </summary>
        private static bool AreInSameGroup(SpatialRow previousRow, SpatialRow dr, List<FieldInformation> groupFields)
        {
            for (int i = 0; i < groupFields.Count; i++)
            {
                //Can be null if they return different fields.
                if (!CompareValues(dr[groupFields[i].FieldName], previousRow[groupFields[i].FieldName]))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
