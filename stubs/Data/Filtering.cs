// Stand-in for DevExpress.Data.Filtering: criteria text parsed into operators evaluated on objects, and its
// Helpers' ExpressionEvaluator and EvaluatorContextDescriptor that evaluate a criteria on the objects of a type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering {
    public abstract class CriteriaOperator {
        /// <summary>The value of the criteria for the object; Session.FindObject keeps an object when it is true.</summary>
        public abstract object Evaluate(object obj);
        /// <summary>
        /// Reads criteria text: [member.path] (or a bare name), 'string', number, True, False, Null and #date#
        /// operands; = &lt;&gt; &gt; &gt;= &lt; &lt;=, Is Null, Not, And, Or (weakest last) and parentheses.
        /// Text that does not follow it throws a FormatException.
        /// </summary>
        public static CriteriaOperator Parse(string text) {
            return new CriteriaParser(text).Parse();
        }
    }
    enum BinaryOperatorType { Equal, NotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }
    /// <summary>Compares two operands; numbers of any type compare by value, and Null equals only Null and orders with nothing.</summary>
    public class BinaryOperator : CriteriaOperator {
        readonly CriteriaOperator left, right;
        readonly BinaryOperatorType type;

        /// <summary>Property equals value.</summary>
        public BinaryOperator(string propertyName, object value) : this(new OperandProperty(propertyName), new OperandValue(value), BinaryOperatorType.Equal) {
        }
        internal BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type) {
            this.left = left;
            this.right = right;
            this.type = type;
        }
        public override object Evaluate(object obj) {
            object a = Normalize(left.Evaluate(obj)), b = Normalize(right.Evaluate(obj));
            if(type == BinaryOperatorType.Equal) return Equals(a, b);
            if(type == BinaryOperatorType.NotEqual) return !Equals(a, b);
            if(a == null || b == null) return false;
            int order = Comparer.Default.Compare(a, b);
            switch(type) {
                case BinaryOperatorType.Greater: return order > 0;
                case BinaryOperatorType.GreaterOrEqual: return order >= 0;
                case BinaryOperatorType.Less: return order < 0;
                default: return order <= 0;
            }
        }
        static object Normalize(object value) {
            IConvertible number = value as IConvertible;
            return number != null && number.GetTypeCode() >= TypeCode.SByte && number.GetTypeCode() <= TypeCode.Decimal ? number.ToDecimal(CultureInfo.InvariantCulture) : value;
        }
    }
    /// <summary>The value at a member path of the object; Null once a reference on the way is Null.</summary>
    class OperandProperty : CriteriaOperator {
        readonly string path;
        public OperandProperty(string path) { this.path = path; }
        public override object Evaluate(object obj) {
            foreach(string member in path.Split('.')) {
                if(obj == null) return null;
                obj = obj.GetType().GetProperty(member).GetValue(obj, null);
            }
            return obj;
        }
    }
    class OperandValue : CriteriaOperator {
        readonly object value;
        public OperandValue(object value) { this.value = value; }
        public override object Evaluate(object obj) { return value; }
    }
    /// <summary>And (every operand true) or Or (any operand true).</summary>
    class GroupOperator : CriteriaOperator {
        readonly bool and;
        readonly CriteriaOperator left, right;
        public GroupOperator(bool and, CriteriaOperator left, CriteriaOperator right) {
            this.and = and;
            this.left = left;
            this.right = right;
        }
        public override object Evaluate(object obj) {
            return and ? Equals(left.Evaluate(obj), true) && Equals(right.Evaluate(obj), true) : Equals(left.Evaluate(obj), true) || Equals(right.Evaluate(obj), true);
        }
    }
    /// <summary>Is Null, or Not (true unless the operand is true).</summary>
    class UnaryOperator : CriteriaOperator {
        readonly bool isNull;
        readonly CriteriaOperator operand;
        public UnaryOperator(bool isNull, CriteriaOperator operand) {
            this.isNull = isNull;
            this.operand = operand;
        }
        public override object Evaluate(object obj) {
            object value = operand.Evaluate(obj);
            return isNull ? value == null : !Equals(value, true);
        }
    }
    /// <summary>Recursive descent over the tokens: Or, And, Not, comparison, operand.</summary>
    class CriteriaParser {
        static readonly Regex Token = new Regex(@"\G\s*(\[[^\]]*\]|'(?:[^']|'')*'|#[^#]*#|-?\d+(?:\.\d+)?|<>|>=|<=|[=<>()]|\w+)");
        static readonly string[] Comparisons = { "=", "<>", ">", ">=", "<", "<=" };
        static readonly string[] Keywords = { "and", "or", "not", "is" };
        readonly string text;
        readonly List<string> tokens = new List<string>();
        int next;

        public CriteriaParser(string text) {
            this.text = text;
            for(int position = 0; position < text.TrimEnd().Length; ) {
                Match match = Token.Match(text, position);
                if(!match.Success) throw Error("unexpected '" + text.Substring(position).Trim() + "'");
                tokens.Add(match.Groups[1].Value);
                position += match.Length;
            }
        }
        public CriteriaOperator Parse() {
            CriteriaOperator result = Or();
            if(next < tokens.Count) throw Error("unexpected '" + tokens[next] + "'");
            return result;
        }
        FormatException Error(string message) {
            return new FormatException("Criteria \"" + text + "\": " + message + ".");
        }
        bool Take(string word) {
            if(next == tokens.Count || !string.Equals(tokens[next], word, StringComparison.OrdinalIgnoreCase)) return false;
            next++;
            return true;
        }
        CriteriaOperator Or() {
            CriteriaOperator left = And();
            while(Take("Or")) left = new GroupOperator(false, left, And());
            return left;
        }
        CriteriaOperator And() {
            CriteriaOperator left = Not();
            while(Take("And")) left = new GroupOperator(true, left, Not());
            return left;
        }
        CriteriaOperator Not() {
            return Take("Not") ? new UnaryOperator(false, Not()) : Comparison();
        }
        CriteriaOperator Comparison() {
            CriteriaOperator left = Operand();
            if(Take("Is")) {
                if(!Take("Null")) throw Error("Null expected after Is");
                return new UnaryOperator(true, left);
            }
            int type = next < tokens.Count ? Array.IndexOf(Comparisons, tokens[next]) : -1;
            if(type < 0) return left;
            next++;
            return new BinaryOperator(left, Operand(), (BinaryOperatorType)type);
        }
        CriteriaOperator Operand() {
            if(next == tokens.Count) throw Error("an operand expected at the end");
            string token = tokens[next++], inner = token.Length > 1 ? token.Substring(1, token.Length - 2) : token;
            if(token == "(") {
                CriteriaOperator group = Or();
                if(!Take(")")) throw Error("')' expected");
                return group;
            }
            switch(token.ToLowerInvariant()) {
                case "null": return new OperandValue(null);
                case "true": return new OperandValue(true);
                case "false": return new OperandValue(false);
            }
            switch(token[0]) {
                case '[': return new OperandProperty(inner);
                case '\'': return new OperandValue(inner.Replace("''", "'"));
                case '#': return new OperandValue(DateTime.Parse(inner, CultureInfo.InvariantCulture));
            }
            if(token[0] == '-' || char.IsDigit(token[0])) return new OperandValue(decimal.Parse(token, CultureInfo.InvariantCulture));
            if(char.IsLetter(token[0]) && !Keywords.Contains(token.ToLowerInvariant())) return new OperandProperty(token);
            throw Error("unexpected '" + token + "'");
        }
    }
}

namespace DevExpress.Data.Filtering.Helpers {
    /// <summary>What a criteria is evaluated against; members are read from each object's own type.</summary>
    public class EvaluatorContextDescriptor {
    }
    public class ExpressionEvaluator {
        readonly CriteriaOperator criteria;
        public ExpressionEvaluator(EvaluatorContextDescriptor descriptor, CriteriaOperator criteria) { this.criteria = criteria; }
        /// <summary>Whether the criteria is true for the object.</summary>
        public bool Fit(object obj) { return Equals(criteria.Evaluate(obj), true); }
    }
}
