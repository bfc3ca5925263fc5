# Writes src/Dravonix/Generated/TypeSerializers_GEN.cs, the per-type serializers that the other
# generated files call, from the class declarations in src/Dravonix. Run `python3 tools/sergen.py`
# after changing the fields of a saved type (GameData and below) or of a config type.
import os,re,glob,sys
root=os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
gen=os.path.join(root,'src/Dravonix/Generated')
text="\n".join(open(f).read() for f in glob.glob(os.path.join(root,'src/Dravonix/**/*.cs'),recursive=True) if '/Generated/' not in f)
enums=set(re.findall(r'public enum (\w+)',text))
SCAL={'int':('o.ReadInt32()','o.Write({v});'),'long':('o.ReadInt64()','o.Write({v});'),'float':('o.ReadSingle()','o.Write({v});'),
      'bool':('o.ReadBoolean()','o.Write({v});'),'byte':('o.ReadByte()','o.Write({v});'),
      'DateTime':('System.DateTime.FromBinary(o.ReadInt64())','o.Write({v}.ToBinary());'),
      'string':('(o.ReadBoolean() ? o.ReadString() : null)',None)}
def find_class(name):
    # name may be Outer.Inner
    parts=name.split('.')
    pos=0; base=None
    for i,p in enumerate(parts):
        ind='    '*(i+1)
        m=re.compile(r'^%spublic (?:sealed |abstract )?class %s(?:\s*:\s*([\w.]+))?\s*$'%(ind,re.escape(p)),re.M).search(text,pos)
        if not m: raise Exception('no class '+name)
        base=m.group(1); pos=m.end()
    ind='    '*len(parts)
    end=text.index('\n'+ind+'}',pos)
    return base,text[pos:end],ind
def fields(name):
    base,body,ind=find_class(name)
    fs=[]
    if base: fs+=fields(base)
    depth=0
    for line in body.split('\n'):
        if depth==1:
            m=re.match(r'^'+ind+r'    public (?!static|const|readonly|override|virtual|abstract|class|enum|struct)([\w<>\[\], .]+?) (\w+)\s*(?:=[^;]*)?;\s*$',line)
            if m: fs.append((qualify(m.group(1).strip(),name,body),m.group(2)))
        depth+=line.count('{')-line.count('}')
    return fs
def qualify(t,owner,body):
    top=owner.split('.')[0]
    nested=set(re.findall(r'public (?:class|enum) (\w+)',find_class(top)[1]))
    return re.sub(r'\b(\w+)\b',lambda m: owner.split('.')[0]+'.'+m.group(1) if m.group(1) in nested else m.group(1),t)
def sername(t): return t.replace('.','_')+'Serializer'
def is_enum(t): return t.split('.')[-1] in enums
def rexpr(t):
    if t in SCAL: return SCAL[t][0]
    if is_enum(t): return f'({t})o.ReadInt32()'
    return f'{sername(t)}.Read(o)'
def wstmt(t,v,ind):
    if t=='string': return [f'{ind}o.Write({v} != null);',f'{ind}if ({v} != null)',f'{ind}\to.Write({v});']
    if t in SCAL: return [ind+SCAL[t][1].format(v=v)]
    if is_enum(t): return [f'{ind}o.Write((int){v});']
    return [f'{ind}{sername(t)}.Write(o, {v});']
def coll(t):
    m=re.match(r'^(\w+)\[\]$',t) or re.match(r'^([\w.]+)\[\]$',t)
    if m: return ('array',m.group(1))
    m=re.match(r'^List<([\w.]+)>$',t)
    if m: return ('list',m.group(1))
    m=re.match(r'^(?:Serializable)?Dictionary<([\w.]+), ([\w.]+)>$',t)
    if m: return ('dict',m.group(1),m.group(2))
    return None
needed=set()
def rd(t,n,I):
    c=coll(t)
    if not c:
        if t not in SCAL and not is_enum(t): needed.add(t)
        return [f'{I}d.{n} = {rexpr(t)};']
    out=[f'{I}if (o.ReadBoolean())',f'{I}{{',f'{I}\tint count = o.ReadInt32();']
    if c[0]=='array':
        out+= [f'{I}\td.{n} = new {c[1]}[count];',f'{I}\tfor (int i = 0; i < count; i++)',f'{I}\t\td.{n}[i] = {rexpr(c[1])};']
        el=[c[1]]
    elif c[0]=='list':
        out+= [f'{I}\td.{n} = new {t}(count);',f'{I}\tfor (int i = 0; i < count; i++)',f'{I}\t\td.{n}.Add({rexpr(c[1])});']
        el=[c[1]]
    else:
        out+= [f'{I}\td.{n} = new {t}();',f'{I}\tfor (int i = 0; i < count; i++)',f'{I}\t{{',f'{I}\t\t{c[1]} key = {rexpr(c[1])};',f'{I}\t\td.{n}.Add(key, {rexpr(c[2])});',f'{I}\t}}']
        el=[c[1],c[2]]
    for e in el:
        if e not in SCAL and not is_enum(e): needed.add(e)
    out+=[f'{I}}}',f'{I}else',f'{I}{{',f'{I}\td.{n} = null;',f'{I}}}']
    return out
def wr(t,n,I):
    c=coll(t)
    if not c: return wstmt(t,'d.'+n,I)
    out=[f'{I}o.Write(d.{n} != null);',f'{I}if (d.{n} != null)',f'{I}{{']
    if c[0]=='array':
        out+=[f'{I}\to.Write(d.{n}.Length);',f'{I}\tforeach ({c[1]} v in d.{n})']+wstmt(c[1],'v',I+'\t\t')
    elif c[0]=='list':
        out+=[f'{I}\to.Write(d.{n}.Count);',f'{I}\tforeach ({c[1]} v in d.{n})']+wstmt(c[1],'v',I+'\t\t')
    else:
        out+=[f'{I}\to.Write(d.{n}.Count);',f'{I}\tforeach (System.Collections.Generic.KeyValuePair<{c[1]}, {c[2]}> kv in d.{n})',f'{I}\t{{']+wstmt(c[1],'kv.Key',I+'\t\t')+wstmt(c[2],'kv.Value',I+'\t\t')+[f'{I}\t}}']
    out+=[f'{I}}}']
    return out
def emit(name):
    if re.search(r'public abstract class %s\b'%name,text):
        # An abstract type is written as its class's name, then as that class.
        subs=re.findall(r'public class (\w+) : %s\s'%name,text)
        needed.update(subs)
        r="\n".join(f'\t\t\t\tcase "{c}": return {sername(c)}.Read(o);' for c in subs)
        w="\n".join(f'\t\t\tif (d is {c})\n\t\t\t\t{sername(c)}.Write(o, ({c})d);' for c in subs)
        return f'''
	public class {sername(name)}
	{{
		public static {name} Read(BinaryReader o)
		{{
			switch (o.ReadString())
			{{
{r}
			}}
			return null;
		}}

		public static void Write(BinaryWriter o, {name} d)
		{{
			o.Write(d != null ? d.GetType().Name : "");
{w}
		}}
	}}
'''
    fs=fields(name)
    I='\t\t\t'
    r="\n".join(l for t,n in fs for l in rd(t,n,I))
    w="\n".join(l for t,n in fs for l in wr(t,n,I))
    return f'''
	public class {sername(name)}
	{{
		public static {name} Read(BinaryReader o)
		{{
			if (!o.ReadBoolean())
				return null;
			{name} d = new {name}();
{r}
			return d;
		}}

		public static void Write(BinaryWriter o, {name} d)
		{{
			o.Write(d != null);
			if (d == null)
				return;
{w}
		}}
	}}
'''
given="\n".join(open(f).read() for f in glob.glob(os.path.join(gen,'*.cs')) if not f.endswith('TypeSerializers_GEN.cs'))
called=set(re.findall(r'\b(\w+)Serializer\.(?:Read|Write)',given))-set(re.findall(r'class (\w+)Serializer',given))
# The save's parts that no other generated file names.
todo=sorted(called)+['DataRoleSystem','DataDungeon']+sys.argv[1:]; done=[]; chunks=[]
while todo:
    n=todo.pop(0)
    if n in done: continue
    chunks.append(emit(n)); done.append(n)
    for x in sorted(needed):
        if x not in done and x not in todo: todo.append(x)
out='''using System.Collections.Generic;
using System.IO;
using Dravonix;

namespace Dravonix.Generated
{
	// Per-type serializers: a presence flag, then the fields in declaration order, base class
	// fields first; a list or table is a presence flag, a count and its entries. Read and Write
	// must stay in step, since the stream holds no field names.
'''+"".join(chunks)+"}\n"
open(os.path.join(gen,'TypeSerializers_GEN.cs'),'w').write(out)
print(len(done),"serializers")
