#!/usr/bin/env python3
"""Turns the R.java that aapt writes into the C# Resource classes of the app and of its libraries.

    rjava2cs.py AAPT_OUT_DIR RESOURCE_DESIGNER_CS OUT_CS

The app's class (the namespace of Resource.Designer.cs) gets every id of R.java as a constant; each library
class gets, as a static field holding the same id, each id that the designer's UpdateIdValues copies into it.
Styleables are int arrays there; their entries are indexes into them.
"""
import glob, re, sys

KINDS = {"anim": "Animation", "attr": "Attribute", "bool": "Boolean", "dimen": "Dimension"}

out_dir, designer_path, out_path = sys.argv[1:]
(r_java,) = glob.glob(out_dir + "/**/R.java", recursive=True)
java = re.sub(r"/\*.*?\*/", "", open(r_java).read(), flags=re.S)

app = {}
for kind, body in re.findall(r"public static final class (\w+) \{(.*?)\n    \}", java, re.S):
    kind = KINDS.get(kind, kind[:1].upper() + kind[1:])
    app[kind] = {name: (value, is_array) for is_array, name, value
                 in re.findall(r"public static final int(\[\])? (\w+) ?= ?\{?([^;}]*)\}?;", body)}

designer = open(designer_path).read()
app_namespace = re.search(r"namespace ([\w.]+)", designer).group(1)
libraries = {}
for lib, kind, name in re.findall(r"global::([\w.]+)\.Resource\.(\w+)\.(\w+) = global::", designer):
    libraries.setdefault(lib, {}).setdefault(kind, []).append(name)


def array(value):
    return "new int[] { " + ", ".join(v.strip() for v in value.split(",") if v.strip()) + " }"


def namespace(name, classes, field):
    lines = ["namespace " + name, "{", "    public partial class Resource", "    {"]
    for kind, entries in classes:
        lines += ["        public partial class " + kind, "        {"]
        lines += ["            " + field(kind, entry) + ";" for entry in entries]
        lines += ["        }", ""]
    return lines[:-1] + ["    }", "}", ""]


def app_field(kind, name):
    value, is_array = app[kind][name]
    return f"public static int[] {name} = {array(value)}" if is_array else f"public const int {name} = {value.strip()}"


def library_field(kind, name):
    return app_field(kind, name).replace("public const", "public static", 1)


text = ["// Written by game/Android/rjava2cs.py from aapt's R.java.", "#pragma warning disable 1591", ""]
text += namespace(app_namespace, [(k, sorted(v)) for k, v in sorted(app.items())], app_field)
for lib, classes in sorted(libraries.items()):
    if lib != app_namespace:
        text += namespace(lib, sorted(classes.items()), library_field)
open(out_path, "w").write("\n".join(text))
