/*
 * Turns a user formula in x into a callable method. It rewrites math names in the text into
 * System.Math calls, places the result as the return expression of a static double Function(double
 * x) in a C# source template, and compiles that source in memory with the CodeDom C# provider. It
 * returns the compiled method's MethodInfo, or null after logging the compiler errors when the
 * type or method cannot be obtained.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using Microsoft.CSharp;

namespace MitaBex.Sim.Core
{
    public class FunctionInvoker
    {
        public static MethodInfo CreateUnaryFunction(string function)
        {
            string src = @"
                    using System;
                    namespace JalroTra
                    {                
                        public class UnaryFunction
                        {                
                            public static double Function(double x)
                            {
                                return func_code;
                            }
                        }
                    }
                ";

            // Replacements run in order and depend on it. A leading f(x)= is removed. asin first
            // becomes aMath.Sin and is then rewritten to Math.Asin. sinh already becomes Math.Sinh
            // at the sin step. Example: f(x)=sin(x)*2 becomes Math.Sin(x)*2.
            string code = src.Replace("func_code",
                            function
                            .Replace("f(x)=", "")
                            .Replace("sin", "Math.Sin")
                            .Replace("cos", "Math.Cos")
                            .Replace("tan", "Math.Tan")
                            .Replace("aMath.Sin", "Math.Asin")
                            .Replace("aMath.Cos", "Math.Acos")
                            .Replace("aMath.Tan", "Math.Atan")
                            .Replace("sinh", "Math.Sinh")
                            .Replace("cosh", "Math.Cosh")
                            .Replace("tanh", "Math.Tanh")
                            .Replace("exp", "Math.Exp")
                            .Replace("log", "Math.Log10")
                            .Replace("ln", "Math.Log")
                            .Replace("pow", "Math.Pow")
                            .Replace("abs", "Math.Abs")
                            .Replace("min", "Math.Min")
                            .Replace("max", "Math.Max")
                            .Replace("round", "Math.Round")
                            .Replace("floor", "Math.Floor")
                            .Replace("ceil", "Math.Ceiling")
                            .Replace("sqrt", "Math.Sqrt")
                            .Replace("sign", "Math.Sign")
                );

            CSharpCodeProvider cs = new CSharpCodeProvider();
            CompilerParameters cp = new CompilerParameters();
            // The assembly is produced in memory and loaded into the current process instead of
            // being written to disk.
            cp.GenerateInMemory = true;
            CompilerResults cr = cs.CompileAssemblyFromSource(cp, new string[] { code });

            try
            {
                // When compilation fails, getting the assembly, type or method throws here, and
                // the catch below reports why.
                Type t = cr.CompiledAssembly.GetType("JalroTra.UnaryFunction");
                return t.GetMethod("Function");
            }
            catch (Exception)
            {
                // Every compiler error and warning is logged one per line before null is returned,
                // so callers must check the result for null.
                foreach (var item in cr.Errors)
                {
                    Logger.Error(item.ToString());
                }
                return null;
            }
        }

    }
}
