/*
 * Base class for boxes that hold typed values keyed by ContainerID and move them to and from the
 * native parser exposed by NIFParseWrap. Deserialize walks the container descriptors of a native
 * reference and stores each value, recursing into child boxes made by CreateBox and into indexed
 * lists of boxes. Serialize goes the other way: BuildParser creates an empty native reference,
 * then BuildBoxRef writes the stored value for each descriptor and builds nested containers
 * through the SetMainContainer overloads. Subclasses read values back through the typed Get*Data
 * helpers, which return null, zero or false when a value is absent or has another type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DotnetEdsNIFParse;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
	[Serializable]
	public abstract class AbsBox : IStoreData
	{
		protected bool isValid;
		/// <summary>
		/// Length of the box body, not counting the 12-byte header.
		/// </summary>
		protected int size;
		/// <summary>
		/// Set from boxType at construction; DecodeHeader may overwrite it with the type read from
		/// raw bytes.
		/// </summary>
		protected string type;

		protected abstract string boxType { get; }

		protected ContainerID containerId;
		/// <summary>
		/// Stores a value under inId and replaces any earlier one; a plain Add would throw on a
		/// duplicate key. Locks the dictionary itself, and GetDeserializedData takes the same lock.
		/// </summary>
		public void SetNewData(ContainerID inId, object newData)
		{
			lock (deserializeDatas)
			{
				if (deserializeDatas.ContainsKey(inId))
				{
					deserializeDatas.Remove(inId);
				}
				deserializeDatas.Add(inId, newData);
			}
		}

		Dictionary<ContainerID, object> deserializeDatas = new Dictionary<ContainerID, object>();
		Dictionary<ContainerID, object> modifiedDatas = new Dictionary<ContainerID, object>();

		bool _NeedsEncode;
		/// <summary>
		/// True if this box's own flag is set, or if any box stored directly as a value reports
		/// true, checked recursively. Lists of boxes stored for NWST or ACTS are not inspected.
		/// Serialize, BuildParser and a successful BuildBoxRef clear the flag.
		/// </summary>
		protected bool NeedsEncode
		{
			get
			{
				var value = _NeedsEncode;
				if (!_NeedsEncode)
				{
					foreach (var id in deserializeDatas.Keys)
					{
						if (deserializeDatas[id] is AbsBox box)
						{
							value = box.NeedsEncode;
							if (value)
								break;
						}
					}
				}
				return value;
			}
		}


		/// <summary>
		/// boxType is read here, during base construction, so a subclass override must not depend
		/// on state that the subclass constructor sets.
		/// </summary>
		public AbsBox()
		{
			isValid = true;
			type = boxType;
		}

		public int HeaderSize
		{
			get { return 12; }
		}
		public bool IsValid
		{
			get { return isValid; }
		}
		public int Size
		{
			get { return size; }
		}
		/// <summary>
		/// Size of the whole box including the header; for example, a size of 20 gives 32.
		/// </summary>
		public int RealDatasize
		{
			get { return HeaderSize + size; }
		}

		/// <summary>
		/// Produces 12 bytes: the size in the machine's byte order from BitConverter, then the
		/// ASCII type padded with zero bytes up to 8. For example, a 4-character type is followed
		/// by 4 zero bytes.
		/// </summary>
		public byte[] EncodeHeader()
		{
			var sizeBytes = BitConverter.GetBytes(size);
			var typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
			var header = sizeBytes.Concat(typeBytes);
			typeBytes = new byte[8 - typeBytes.Length];
			return header.Concat(typeBytes).ToArray();
		}


		/// <summary>
		/// Reads the header that EncodeHeader writes, starting at inOffset, and returns the offset
		/// just past it, so an offset of 0 returns 12.
		/// </summary>
		protected int DecodeHeader(byte[] inRawdata, int inOffset)
		{
			size = BitConverter.ToInt32(inRawdata, inOffset);
			inOffset += 4;

			// The type ends at the first zero byte within the 8-byte field; if there is none, all
			// 8 bytes are taken as the type.
			var typeEnd = Array.IndexOf(inRawdata, (byte)0, inOffset, 8);
			if (typeEnd == -1)
			{
				typeEnd = inOffset + 8;
			}
			type = System.Text.Encoding.ASCII.GetString(inRawdata, inOffset, typeEnd - inOffset);
			// Advances by the full 8 bytes whatever the type's length, so the padding is skipped.
			inOffset += 8;
			return inOffset;
		}

		/// <summary>
		/// outBuffer stays null unless both the parser build and the native serialize succeed. The
		/// encode flag is cleared even when they fail.
		/// </summary>
		protected ErrorCode Serialize(out byte[] outBuffer)
		{
			Console.WriteLine("Serialize");
			outBuffer = null;
			var result = BuildParser(out var parseRef);
			if (result == ErrorCode.NONE)
			{
				result = NIFParseWrap.Serialize(parseRef, ref outBuffer);
			}

			_NeedsEncode = false;
			return result;
		}

		ErrorCode BuildParser(out IntPtr parseRef)
		{
			Console.WriteLine("EdsCfpCreateEmptyRef");
			// The returned reference is only usable when the result is NONE; on any failure it is
			// reset to IntPtr.Zero.
			var result = NIFParseWrap.EdsCfpCreateEmptyRef(0, out parseRef);

			if (result == ErrorCode.NONE && parseRef != IntPtr.Zero)
			{
				Console.WriteLine("BuildBoxRef(" + this + ")");
				result = BuildBoxRef(parseRef);
			}

			if (result != ErrorCode.NONE)
			{
				parseRef = IntPtr.Zero;
			}
			else
			{
				_NeedsEncode = false;
			}
			return result;
		}
		/// <summary>
		/// Writes this box's stored values into the native container inRef, one descriptor at a
		/// time, using the descriptor's data type to pick the setter. With zero descriptors nothing
		/// is written and NONE is returned.
		/// </summary>
		protected ErrorCode BuildBoxRef(IntPtr inRef)
		{
			var result = NIFParseWrap.EdsCfpGetContainerDescCount(inRef, out var getCount);
			Console.WriteLine(result + ":EdsCfpGetContainerDescCount:" + getCount);
			if (result == ErrorCode.NONE && getCount != 0)
			{
				result = NIFParseWrap.GetContainerDesc(inRef, getCount, out var descs);

				Console.WriteLine(result + ":GetContainerDesc:" + descs.Length);
				if (result == ErrorCode.NONE)
				{
					foreach (var item in descs)
					{
						// A descriptor whose key has no stored value is logged and skipped, but
						// its NOT_EXIST result stays in place. If it is the last descriptor, that
						// NOT_EXIST becomes the method's result.
						result = ErrorCode.NOT_EXIST;
						if (this.deserializeDatas.ContainsKey(item.id))
						{
							switch (item.type)
							{
								case EdsDataType.BOOL:
									result = NIFParseUtil.SetBoolData(inRef, item.id, (bool)this.deserializeDatas[item.id]);
									Console.WriteLine(result + ":SetBoolData:" + item.id + ":" + this.deserializeDatas[item.id]);
									break;
								case EdsDataType.UINT_32:
									{
										uint num = 0u;
										// The two count fields are taken from the current length
										// of their box lists instead of a stored number, so the
										// written count always matches the number of entries
										// written.
										if (item.id == ContainerID.NWST_NUMS)
										{
											num = (uint)((List<NwstBox>)this.deserializeDatas[ContainerID.NWST]).Count;
										}
										else if (item.id == ContainerID.ACTS_NUMS)
										{
											num = (uint)((List<ActsBox>)this.deserializeDatas[ContainerID.ACTS]).Count;
										}
										else
										{
											num = (uint)this.deserializeDatas[item.id];
										}
										result = NIFParseUtil.SetUInt32Data(inRef, item.id, num);
										Console.WriteLine(result + ":SetUInt32Data:" + item.id + ":" + num);
										break;
									}
								case EdsDataType.UINT_64:
									result = NIFParseUtil.SetUInt64Data(inRef, item.id, (ulong)this.deserializeDatas[item.id]);
									Console.WriteLine(result + ":SetUInt64Data:" + item.id + ":" + this.deserializeDatas[item.id]);
									break;
								case EdsDataType.BYTE_ARRAY:
									result = NIFParseUtil.SetByteData(inRef, item.id, (byte[])this.deserializeDatas[item.id]);
									Console.WriteLine(result + ":SetByteData:" + item.id + ":" + this.deserializeDatas[item.id]);
									break;
								case EdsDataType.STRING:
									result = NIFParseUtil.SetStringData(inRef, item.id, (string)this.deserializeDatas[item.id]);
									Console.WriteLine(result + ":SetStringData:" + item.id + ":" + this.deserializeDatas[item.id]);
									break;
								case EdsDataType.CONTAINER:
									{
										var subId = ContainerID.NONE;
										var skipContainer = false;
										// Inside an ActsBox, the BROWSER container is created
										// under the box's sub-container id. In BROWSER_REMOTE mode
										// no container is written at all, and that still counts as
										// success.
										if (item.id == ContainerID.BROWSER)
										{
											if (this is ActsBox actsbox)
											{
												subId = actsbox.SubContainerId;
												if (actsbox.Mode == NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE)
												{
													skipContainer = true;
												}
											}
										}
										if (!skipContainer)
										{
											result = SetMainContainer(inRef, item.id, (AbsBox)this.deserializeDatas[item.id], subId);
											Console.WriteLine(result + ":SetMainContainer:" + subId + ":" + this.deserializeDatas[item.id].GetType());
										}
										else
										{
											result = ErrorCode.NONE;
											Console.WriteLine("BrowserRemote -> skip create MainContainer");
										}
										break;
									}
								case EdsDataType.CONTAINER_ARRAY:
									switch (item.id)
									{
										case ContainerID.NWST:
											{
												var boxs = (List<NwstBox>)this.deserializeDatas[item.id];
												foreach (var box in boxs)
												{
													// Each list entry is attached at the position that
													// IndexOf reports for it in the list.
													result = SetMainContainer(inRef, item.id, boxs.IndexOf(box), box);
													Console.WriteLine(result + ":SetMainContainer(" + boxs.IndexOf(box) + "):" + item.id + ":" + box.GetType());
													if (result != ErrorCode.NONE)
														break;
												}
											}
											break;
										case ContainerID.ACTS:
											{
												var boxs = (List<ActsBox>)this.deserializeDatas[item.id];
												foreach (var box in boxs)
												{
													result = SetMainContainer(inRef, item.id, boxs.IndexOf(box), box);
													Console.WriteLine(result + ":SetMainContainer(" + boxs.IndexOf(box) + "):" + item.id + ":" + box.GetType());
													if (result != ErrorCode.NONE)
														break;
												}
											}
											break;

									}
									break;
								// Unknown types keep NOT_EXIST, so the check below ends the loop.
								// CONTAINER_ARRAY descriptors with ids other than NWST and ACTS do
								// the same.
								default:
									Console.WriteLine("Unknown Type:" + item.id + ":" + item.type);
									break;
							}

							if (result != ErrorCode.NONE)
							{
								break;
							}
						}
						else
						{
							Console.WriteLine("Deserialize Data not contain key ( " + item.id + " )");
						}
					}
				}
			}

			if (result == ErrorCode.NONE)
			{
				_NeedsEncode = false;
			}

			return result;
		}

		/// <summary>
		/// Creates a child container under inRef, fills it by recursing into inBox.BuildBoxRef,
		/// then attaches it under subId when one is given and otherwise under inId. A null box
		/// writes nothing and returns NONE.
		/// </summary>
		protected ErrorCode SetMainContainer(IntPtr inRef, ContainerID inId, AbsBox inBox, ContainerID subId)
		{
			var result = ErrorCode.NONE;
			if (inBox != null)
			{
				IntPtr sendRef;
				if (subId != ContainerID.NONE)
				{
					result = NIFParseWrap.EdsCfpCreateContainerWithSubID(inRef, inId, out sendRef, subId);
					Console.WriteLine(result + ":EdsCfpCreateContainerWithSubID:" + inId + "(subId: " + subId + ")");
				}
				else
				{
					result = NIFParseWrap.EdsCfpCreateContainer(inRef, inId, out sendRef);
					Console.WriteLine(result + ":EdsCfpCreateContainer:" + inId);
				}
				if (result == ErrorCode.NONE)
				{
					result = inBox.BuildBoxRef(sendRef);

					if (result == ErrorCode.NONE)
					{
						if (subId != ContainerID.NONE)
							result = NIFParseWrap.EdsCfpSetContainer(inRef, subId, sendRef);
						else
							result = NIFParseWrap.EdsCfpSetContainer(inRef, inId, sendRef);
						Console.WriteLine(result + ":EdsCfpSetContainer:" + inId);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Same as the overload above, but it attaches the filled child at inIndex within the
		/// container array inId.
		/// </summary>
		protected ErrorCode SetMainContainer(IntPtr inRef, ContainerID inId, int inIndex, AbsBox inBox)
		{
			var result = ErrorCode.NONE;
			if (inBox != null)
			{
				IntPtr sendRef;
				result = NIFParseWrap.EdsCfpCreateContainer(inRef, inId, out sendRef);
				Console.WriteLine(result + ":EdsCfpCreateContainer:" + inId);
				if (result == ErrorCode.NONE)
				{
					result = inBox.BuildBoxRef(sendRef);

					if (result == ErrorCode.NONE)
					{
						result = NIFParseWrap.EdsCfpSetContainerAtIndex(inRef, inId, inIndex, sendRef);
						Console.WriteLine(result + ":EdsCfpSetContainerAtIndex(" + inIndex + "):" + inId);
					}
				}
			}

			return result;
		}
		/// <summary>
		/// Reads every descriptor of inRef into deserializeDatas. The first failure clears
		/// everything stored so far and stops; an unhandled type or array id counts as a failure
		/// too.
		/// </summary>
		public ErrorCode Deserialize(IntPtr inRef)
		{
			var result = NIFParseWrap.EdsCfpGetContainerDescCount(inRef, out var getCount);
			if (result == ErrorCode.NONE && getCount != 0)
			{
				result = NIFParseWrap.GetContainerDesc(inRef, getCount, out var descs);
				if (result == ErrorCode.NONE)
				{
					foreach (var item in descs)
					{
						result = ErrorCode.NOT_EXIST;

						switch (item.type)
						{

							case EdsDataType.BOOL:
								result = DeserializeBool(inRef, item.id);
								break;
							case EdsDataType.UINT_32:
								result = DeserializeUInt32(inRef, item.id);
								break;
							case EdsDataType.UINT_64:
								result = DeserializeUInt64(inRef, item.id);
								break;
							case EdsDataType.BYTE_ARRAY:
								result = DeserializeBytes(inRef, item.id);
								break;
							case EdsDataType.STRING:
								result = DeserializeString(inRef, item.id);
								break;
							case EdsDataType.CONTAINER:
								result = DeserializeContainer(inRef, item.id);

								if (result == ErrorCode.NONE)
								{

									var dataManager = DataManager.Instance;

									// When the box being filled is an NsetBox, that box is
									// registered with DataManager after any of its child
									// containers is read successfully.
									if (GetType() == typeof(NsetBox))
									{
										dataManager.SavedNset = this as NsetBox;
									}
								}
								break;
							case EdsDataType.CONTAINER_ARRAY:
								switch (item.id)
								{
									case ContainerID.NWST:
										{
											// The array length comes from the count value read
											// earlier in this same loop. If the count descriptor
											// comes later or is missing, GetUInt32Data returns 0
											// and an empty list is stored.
											result = DeserializeContainerArray<NwstBox>(inRef, item.id, GetUInt32Data(ContainerID.NWST_NUMS));

										}
										break;
									case ContainerID.ACTS:
										{
											result = DeserializeContainerArray<ActsBox>(inRef, item.id, GetUInt32Data(ContainerID.ACTS_NUMS));
										}
										break;
								}
								break;
							default:
								break;
						}
						if (result != ErrorCode.NONE)
						{
							deserializeDatas.Clear();
							break;
						}
					}
				}
			}

			return result;
		}
		/// <summary>
		/// This and the readers below store a value only when the native getter succeeds, replacing
		/// any earlier value; on failure the old value is left as it was.
		/// </summary>
		protected ErrorCode DeserializeString(IntPtr inRef, ContainerID inId)
		{
			var result = NIFParseUtil.GetStringData(inRef, inId, out var newData);
			if (result == ErrorCode.NONE)
			{
				SetNewData(inId, newData);
			}
			return result;
		}
		protected ErrorCode DeserializeBytes(IntPtr inRef, ContainerID inId)
		{
			var result = NIFParseUtil.GetByteData(inRef, inId, out var newData);
			if (result == ErrorCode.NONE)
			{
				SetNewData(inId, newData);
			}
			return result;
		}



		protected ErrorCode DeserializeBool(IntPtr inRef, ContainerID inId)
		{
			var result = NIFParseUtil.GetBoolData(inRef, inId, out var newData);
			if (result == ErrorCode.NONE)
			{
				SetNewData(inId, newData);
			}
			return result;
		}
		protected ErrorCode DeserializeUInt64(IntPtr inRef, ContainerID inId)
		{
			var result = NIFParseUtil.GetUInt64Data(inRef, inId, out var newData);
			if (result == ErrorCode.NONE)
			{
				SetNewData(inId, newData);
			}
			return result;
		}
		protected ErrorCode DeserializeUInt32(IntPtr inRef, ContainerID inId)
		{
			var result = NIFParseUtil.GetUInt32Data(inRef, inId, out var newData);
			if (result == ErrorCode.NONE)
			{
				SetNewData(inId, newData);
			}
			return result;
		}

		/// <summary>
		/// Maps a container id to a new empty box of the matching subclass. Ids not listed, and
		/// BROWSER outside an ActsBox, give null.
		/// </summary>
		protected AbsBox CreateBox(ContainerID inId)
		{
			AbsBox _Box = null;
			switch (inId)
			{

				case ContainerID.HEAD:
					_Box = new HeadBox();
					break;
				case ContainerID.DATA:
					_Box = new DataBox();
					break;
				case ContainerID.NSET:
					_Box = new NsetBox();
					break;
				case ContainerID.NWST:
					_Box = new NwstBox();
					break;
				case ContainerID.WSET:
					_Box = new WsetBox();
					break;
				case ContainerID.WNAB:
					_Box = new WnabBox();
					break;
				case ContainerID.IPV4:
					_Box = new Ipv4Box();
					break;
				case ContainerID.IPV6:
					_Box = new Ipv6Box();
					break;
				case ContainerID.ACTS:
					_Box = new ActsBox();
					break;
				case ContainerID.BROWSER:
					if (this is ActsBox actsbox)
					{
						// For BROWSER, the mode given to ActsModeContainer is chosen from the
						// ActsBox's sub-container id as listed, and any other id falls back to
						// BROWSER_REMOTE.
						switch (actsbox.SubContainerId)
						{
							case ContainerID.METERED:
								_Box = new ActsModeContainer(NETWORK_COMMUNICATION_MODE_N.IPV4_V6);
								break;
							case ContainerID.PHKW:
								_Box = new ActsModeContainer(NETWORK_COMMUNICATION_MODE_N.IPV4);
								break;
							case ContainerID.BROWSER_REMOTE:
								_Box = new ActsModeContainer(NETWORK_COMMUNICATION_MODE_N.DSCP_VALUE);
								break;
							default:
								_Box = new ActsModeContainer(NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE);
								break;
						}
					}
					break;
				case ContainerID.FTFS:
					_Box = new FtfsBox();
					break;
				case ContainerID.FSFS:
					_Box = new FsfsBox();
					break;
				case ContainerID.SFFS:
					_Box = new SffsBox();
					break;
				case ContainerID.PCHI:
					_Box = new PchiBox();
					break;
				case ContainerID.SMHI:
					_Box = new SmhiBox();
					break;
				case ContainerID.SIMG:
					_Box = new SimgBox();
					break;
				case ContainerID.PRHI:
					_Box = new PrhiBox();
					break;
				case ContainerID.PAHI:
					_Box = new PahiBox();
					break;
				case ContainerID.ISIF:
					_Box = new IsifBox();
					break;
			}
			return _Box;
		}

		/// <summary>
		/// An id that CreateBox cannot map returns NONE and stores nothing. A child is stored only
		/// after its own Deserialize succeeds.
		/// </summary>
		protected ErrorCode DeserializeContainer(IntPtr inRef, ContainerID inId)
		{
			var result = ErrorCode.NONE;
			var _Box = CreateBox(inId);
			if (_Box != null)
			{
				result = NIFParseWrap.EdsCfpGetContainer(inRef, inId, out var receiveRef);
				if (result == ErrorCode.NONE && receiveRef != IntPtr.Zero)
				{
					result = _Box.Deserialize(receiveRef);
					if (result == ErrorCode.NONE)
					{
						SetNewData(inId, _Box);
					}
				}
				else if (result == ErrorCode.NONE && inId == ContainerID.BROWSER && _Box.boxType == "BROWSER_REMOTE")
				{
					SetNewData(inId, _Box);
				}
			}

			return result;
		}

		/// <summary>
		/// Reads inNums children by index into a new list and stores it only if all of them
		/// succeed. Because it stores with Add, an existing entry for inId throws
		/// ArgumentException.
		/// </summary>
		protected ErrorCode DeserializeContainerArray<T>(IntPtr inRef, ContainerID inId, uint inNums) where T : AbsBox, new()
		{
			var result = ErrorCode.NONE;
			List<T> _List = new List<T>();
			int i;
			IntPtr receiveRef = IntPtr.Zero;
			for (i = 0; i < inNums; i++)
			{
				var box = new T();
				result = NIFParseWrap.EdsCfpGetContainerAtIndex(inRef, inId, i, ref receiveRef);
				if (result == ErrorCode.NONE)
				{
					result = box.Deserialize(receiveRef);
					if (result == ErrorCode.NONE)
					{
						_List.Add(box);
					}
				}
				if (result != ErrorCode.NONE)
					break;
			}

			if (result == ErrorCode.NONE)
			{
				deserializeDatas.Add(inId, _List);
			}
			return result;
		}

		/// <summary>
		/// Looks in modifiedDatas first, then in deserializeDatas. The stored object's exact
		/// runtime type must equal inType, so a stored uint asked for as typeof(ulong) gives null.
		/// </summary>
		protected object GetDeserializedData(ContainerID inId, Type inType)
		{
			object _Data = null;
			Dictionary<ContainerID, object> datas = null;
			if (modifiedDatas.ContainsKey(inId))
			{
				datas = modifiedDatas;
			}
			else if (deserializeDatas.ContainsKey(inId))
			{
				datas = deserializeDatas;
			}
			if (datas != null)
			{
				lock (datas)
				{
					if (datas.ContainsKey(inId))
					{
						_Data = datas[inId];
						if (_Data != null)
						{
							if (_Data.GetType() != inType)
							{
								_Data = null;
							}
						}
					}
				}
			}
			return _Data;
		}
		protected string GetStringData(ContainerID inId)
		{
			return GetStringData(inId, 999);
		}
		/// <summary>
		/// Strings longer than inMaxLength come back as null rather than cut short; the overload
		/// above uses a limit of 999.
		/// </summary>
		protected string GetStringData(ContainerID inId, int inMaxLength)
		{
			string _Data = (string)GetDeserializedData(inId, typeof(string));
			if (_Data != null && _Data.Length > inMaxLength)
			{
				_Data = null;
			}
			return _Data;
		}
		/// <summary>
		/// A missing value or one of another type gives 0; the UInt64 and bool readers below give 0
		/// and false in the same cases.
		/// </summary>
		protected uint GetUInt32Data(ContainerID inId)
		{
			uint _Data = 0;
			var stored = GetDeserializedData(inId, typeof(UInt32));
			if (stored != null)
			{
				_Data = (uint)stored;
			}
			return _Data;
		}

		protected ulong GetUInt64Data(ContainerID inId)
		{
			ulong _Data = 0;
			var stored = GetDeserializedData(inId, typeof(UInt64));
			if (stored != null)
			{
				_Data = (ulong)stored;
			}
			return _Data;
		}
		protected byte[] GetBytesData(ContainerID inId)
		{
			return (byte[])GetDeserializedData(inId, typeof(byte[]));
		}
		protected bool GetBoolData(ContainerID inId)
		{
			bool _Data = false;
			var stored = GetDeserializedData(inId, typeof(bool));
			if (stored != null)
			{
				_Data = (bool)stored;
			}
			return _Data;
		}

		/// <summary>
		/// Puts each pair on its own line, such as "Size : 12"; a null value prints the label
		/// alone.
		/// </summary>
		protected string ToString(List<(string, string)> inList)
		{
			var message = new System.Text.StringBuilder();
			foreach (var (label, value) in inList)
			{
				message.Append(label);
				if (value != null)
				{
					message.Append(" : ");
					message.Append(value);
				}
				message.AppendLine();
			}
			return message.ToString();
		}

		public virtual string Description
		{
			get
			{
				return type;
			}
		}
	}
}
