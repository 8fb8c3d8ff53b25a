/*
 * Turns an expression text into a tree of closures in one recursive-descent pass, then runs that
 * tree on jets, so each result carries a value with its first and second time derivatives. The
 * parse methods nest by precedence: sum over term, over unary and power, over primary. Each
 * returns a closure over the closures of its operands. The closures read the time, solver and
 * element fields, which Evaluate sets before it calls the root, so all parsing is done in the
 * constructor before any evaluation.
 */
using System;
using System.Globalization;

namespace INMotion2010
{
    /// <summary>
    /// An expression of the model language, compiled once and evaluated on jets: numbers (with
    /// exponents), + - * / ^, unary signs, parentheses, time, pi, sin cos tan asin acos atan atan2
    /// sqrt abs exp log, and the element functions angleIJz(self), omeIJKi(self, I, k),
    /// rIJKi(self, I, k) and vIJKi(self, I, k) (J relative to I, component k of the axes of the
    /// marker named by the second argument).
    /// </summary>
    internal class Expression
    {
        #region member variables
        private string m_text;
        private int m_pos;
        private Func<Jet> m_root;
        /// <summary>
        /// These fields give the compiled closures their context; Evaluate overwrites them on each
        /// call, so a closure always sees the values of the latest call.
        /// </summary>
        private double m_time;
        private DynamicSolver m_solver;
        private CSMElement m_self;
        #endregion

        #region constructor
        /// <summary>Compiles the text; throws FormatException on a syntax error.</summary>
        internal Expression(string _text)
        {
            // A null text compiles like an empty one, which fails in ParseName with "unexpected
            // end".
            m_text = _text ?? "";
            m_root = ParseSum();
            // Only whitespace may follow a complete sum: for "1 2" the sum ends after "1", and the
            // '2' is reported here.
            SkipSpaces();
            if (m_pos < m_text.Length)
            {
                throw Error("unexpected '" + m_text[m_pos] + "'");
            }
        }
        #endregion

        #region evaluation
        /// <summary>Value and time derivatives at _time for element _self of _solver's state.</summary>
        internal Jet Evaluate(double _time, DynamicSolver _solver, CSMElement _self)
        {
            m_time = _time;
            m_solver = _solver;
            m_self = _self;
            return m_root();
        }
        #endregion

        #region parser
        private Func<Jet> ParseSum()
        {
            Func<Jet> left = ParseTerm();
            while (true)
            {
                char op = Peek();
                if (op != '+' && op != '-') return left;
                m_pos++;
                // The operands are copied into fresh locals because left is reassigned; a lambda
                // that captured left itself would call its own new value and recurse without end.
                // The loop makes + and - left-associative: "8-3-2" becomes (8-3)-2 = 3.
                Func<Jet> a = left, b = ParseTerm();
                left = op == '+' ? (Func<Jet>)(() => a() + b()) : () => a() - b();
            }
        }

        private Func<Jet> ParseTerm()
        {
            Func<Jet> left = ParseUnary();
            while (true)
            {
                char op = Peek();
                if (op != '*' && op != '/') return left;
                m_pos++;
                // This is the same loop one precedence level higher, so "1+2*3" gives 1+6 = 7.
                Func<Jet> a = left, b = ParseUnary();
                left = op == '*' ? (Func<Jet>)(() => a() * b()) : () => a() / b();
            }
        }

        private Func<Jet> ParseUnary()
        {
            char op = Peek();
            // A leading sign binds looser than '^' because its operand comes from ParseUnary,
            // which takes the power first: "-2^2" gives -(2^2) = -4. A '+' returns the operand
            // closure unchanged.
            if (op == '-' || op == '+')
            {
                m_pos++;
                Func<Jet> u = ParseUnary();
                return op == '-' ? (Func<Jet>)(() => -u()) : u;
            }
            Func<Jet> basis = ParsePrimary();
            if (Peek() != '^') return basis;
            m_pos++;
            // Parsing the exponent with ParseUnary makes '^' right-associative and lets it take a
            // sign: "2^3^2" is 2^9 = 512, and "2^-1" is 0.5.
            Func<Jet> exponent = ParseUnary();
            return () => Jet.Pow(basis(), exponent());
        }

        private Func<Jet> ParsePrimary()
        {
            char c = Peek();
            if (char.IsDigit(c) || c == '.')
            {
                // The number is parsed once, here; the closure returns that same constant jet with
                // zero derivatives.
                Jet number = new Jet(ParseNumber(), 0, 0);
                return () => number;
            }
            if (c == '(')
            {
                m_pos++;
                Func<Jet> inner = ParseSum();
                Expect(')');
                return inner;
            }
            string name = ParseName();
            if (Peek() != '(')
            {
                // Time has first derivative 1 and second derivative 0. Every nonzero derivative an
                // expression returns comes from this jet through Jet's rules.
                if (name == "time") return () => new Jet(m_time, 1, 0);
                if (name == "pi") return () => new Jet(Math.PI, 0, 0);
                throw Error("unknown name '" + name + "'");
            }
            // The '(' is consumed before the name is checked, so any name followed by '(' is taken
            // as a function call.
            m_pos++;
            if (name == "angleIJz" || name == "omeIJKi" || name == "rIJKi" || name == "vIJKi")
            {
                return ParseElementFunction(name);
            }
            Func<Jet> first = ParseSum();
            if (name == "atan2")
            {
                Expect(',');
                Func<Jet> second = ParseSum();
                Expect(')');
                return () => Jet.Atan2(first(), second());
            }
            Expect(')');
            // Evaluating once here reports an unknown function name at compile time.
            Jet.Function(name, new Jet(0.5, 0, 0));
            return () => Jet.Function(name, first());
        }

        private Func<Jet> ParseElementFunction(string _name)
        {
            // The first argument must be the literal name self; it is not parsed as an expression.
            if (ParseName() != "self") throw Error(_name + " needs 'self' as its first argument");
            if (_name == "angleIJz")
            {
                Expect(')');
                // The measure is read from the solver at evaluation time and wrapped with zero
                // derivatives. For angleIJz the frame flag is fixed at false and the component at
                // 3.
                return () => new Jet(m_solver.ElementMeasure(_name, m_self, false, 3), 0, 0);
            }
            Expect(',');
            string frame = ParseName();
            if (frame != "I" && frame != "J") throw Error(_name + " needs I or J as its second argument");
            Expect(',');
            // The component is an expression, evaluated on each call and rounded by Math.Round,
            // which sends halves to even: 1.6 gives 2, and 2.5 gives 2. The second argument only
            // sets the J flag passed to the solver.
            Func<Jet> component = ParseSum();
            Expect(')');
            return () => new Jet(m_solver.ElementMeasure(_name, m_self, frame == "J", (int)Math.Round(component().V)), 0, 0);
        }

        private double ParseNumber()
        {
            int start = m_pos;
            while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.')) m_pos++;
            // An exponent marker is consumed along with an optional sign and its digits: "2.5e-3"
            // reads as 0.0025.
            if (m_pos < m_text.Length && (m_text[m_pos] == 'e' || m_text[m_pos] == 'E'))
            {
                m_pos++;
                if (m_pos < m_text.Length && (m_text[m_pos] == '+' || m_text[m_pos] == '-')) m_pos++;
                while (m_pos < m_text.Length && char.IsDigit(m_text[m_pos])) m_pos++;
            }
            double value;
            // The invariant culture keeps '.' as the decimal separator whatever the machine's
            // locale.
            if (!double.TryParse(m_text.Substring(start, m_pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                throw Error("bad number '" + m_text.Substring(start, m_pos - start) + "'");
            }
            return value;
        }

        private string ParseName()
        {
            SkipSpaces();
            int start = m_pos;
            while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || m_text[m_pos] == '_')) m_pos++;
            if (m_pos == start) throw Error(m_pos < m_text.Length ? "unexpected '" + m_text[m_pos] + "'" : "unexpected end");
            return m_text.Substring(start, m_pos - start);
        }

        private char Peek()
        {
            SkipSpaces();
            // At the end of the text the null character is returned. It matches no operator or
            // bracket, so the operator loops stop and Expect reports its character as expected.
            return m_pos < m_text.Length ? m_text[m_pos] : '\0';
        }

        private void Expect(char _c)
        {
            if (Peek() != _c) throw Error("'" + _c + "' expected");
            m_pos++;
        }

        private void SkipSpaces()
        {
            while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos])) m_pos++;
        }

        private FormatException Error(string _what)
        {
            // The reported position is 1-based: one past the index where parsing stopped.
            return new FormatException("expression \"" + m_text + "\": " + _what + " at position " + (m_pos + 1));
        }
        #endregion
    }
}
